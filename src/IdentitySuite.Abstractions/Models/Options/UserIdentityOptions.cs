namespace IdentitySuite.Abstractions.Models.Options;

// A section of IdentitySuiteOptions that nothing here reads.
public sealed class UserIdentityOptions;
