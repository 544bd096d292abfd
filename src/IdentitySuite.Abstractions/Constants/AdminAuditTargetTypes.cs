namespace IdentitySuite.Abstractions.Constants;

/// <summary>
/// Target type strings for admin portal audit log entries stored in <see cref="Data.Entities.AdminAuditLog.TargetType"/>
/// </summary>
public static class AdminAuditTargetTypes
{
    /// <summary>
    /// A user account
    /// </summary>
    public const string User = nameof(User);

    /// <summary>
    /// A role
    /// </summary>
    public const string Role = nameof(Role);

    /// <summary>
    /// An OIDC client application
    /// </summary>
    public const string Client = nameof(Client);

    /// <summary>
    /// An OIDC API scope
    /// </summary>
    public const string ApiScope = nameof(ApiScope);

    /// <summary>
    /// An OIDC API resource
    /// </summary>
    public const string ApiResource = nameof(ApiResource);

    /// <summary>
    /// A token session
    /// </summary>
    public const string Token = nameof(Token);
}
