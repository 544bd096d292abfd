namespace IdentitySuite.Abstractions.Models.Manage;

// Named by IIdentitySuiteQueryService; nothing here reads its members.
public sealed class UserInfo;
