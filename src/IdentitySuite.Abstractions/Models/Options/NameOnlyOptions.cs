namespace IdentitySuite.Abstractions.Models.Options;

// Sections of IdentitySuiteOptions that nothing here reads.
public sealed class ReverseProxy;

public sealed class UserIdentityOptions;
