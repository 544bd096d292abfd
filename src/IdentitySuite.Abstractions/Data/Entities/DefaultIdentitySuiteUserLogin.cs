namespace IdentitySuite.Abstractions.Data.Entities;

/// <summary>
/// Represents the default login claim of an user
/// </summary>
public sealed class DefaultIdentitySuiteUserLogin : IdentitySuiteUserLogin<Guid>
{
}
