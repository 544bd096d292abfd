namespace IdentitySuite.Abstractions.Data.Entities;

/// <summary>
/// Represents the assigned user role
/// </summary>
public sealed class DefaultIdentitySuiteUserRole : IdentitySuiteUserRole<Guid>
{
}
