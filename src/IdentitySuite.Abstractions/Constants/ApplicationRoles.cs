namespace IdentitySuite.Abstractions.Constants;

/// <summary>
/// Represents the application standard roles
/// </summary>
public static class ApplicationRoles
{
    /// <summary>
    /// Gets the admin group name
    /// </summary>
    public const string AdminGroup = "Admin";

    /// <summary>
    /// Gets the user group name
    /// </summary>
    public const string UserGroup = "User";
}
