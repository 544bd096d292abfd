namespace IdentitySuite.Abstractions.Data.Entities;

/// <summary>
/// Represents the default biometrics user login
/// </summary>
public sealed class DefaultIdentitySuiteUserPasskey : IdentitySuiteUserPasskey<Guid>
{
}
