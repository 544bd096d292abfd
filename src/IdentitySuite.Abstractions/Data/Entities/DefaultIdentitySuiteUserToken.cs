namespace IdentitySuite.Abstractions.Data.Entities;

/// <summary>
/// Represents the default token claim of an user
/// </summary>
public sealed class DefaultIdentitySuiteUserToken : IdentitySuiteUserToken<Guid>
{
}
