namespace IdentitySuite.Abstractions.Data.Entities;

/// <summary>
/// Represents the default permissions (or roles) gantable to an user
/// </summary>
public sealed class DefaultIdentitySuiteRole : IdentitySuiteRole<Guid>
{
}
