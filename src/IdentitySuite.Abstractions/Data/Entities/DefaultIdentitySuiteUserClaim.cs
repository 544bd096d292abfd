namespace IdentitySuite.Abstractions.Data.Entities;

/// <summary>
/// Represents the default claim of a user
/// </summary>
public sealed class DefaultIdentitySuiteUserClaim : IdentitySuiteUserClaim<Guid>
{
}
