namespace IdentitySuite.Abstractions.Data.Entities;

/// <summary>
/// Represents the default user
/// </summary>
public sealed class DefaultIdentitySuiteUser : IdentitySuiteUser<Guid>
{
}
