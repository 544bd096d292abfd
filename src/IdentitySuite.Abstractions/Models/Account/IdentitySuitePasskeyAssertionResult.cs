namespace IdentitySuite.Abstractions.Models.Account;

// Named by IIdentitySuiteSignInService; nothing here reads its members.
public sealed class IdentitySuitePasskeyAssertionResult;
