namespace IdentitySuite.Abstractions.Data.Entities;

/// <summary>
/// Represents the default claim of an user role
/// </summary>
public sealed class DefaultIdentitySuiteRoleClaim : IdentitySuiteRoleClaim<Guid>
{
}
