namespace IdentitySuite.Abstractions.Constants;

/// <summary>
/// Represents the application standard policies
/// </summary>
public static class ApplicationPolicies
{
    /// <summary>
    /// Gets the admin policy
    /// </summary>
    public const string AdminPolicy = nameof(AdminPolicy);
}
