namespace IdentitySuite.Abstractions.Constants;

/// <summary>
/// Event type strings for admin portal operations stored in <see cref="Data.Entities.AdminAuditLog.EventType"/>
/// </summary>
public static class AdminAuditEventTypes
{
    #region User events

    /// <summary>
    /// A new user was created via the admin portal
    /// </summary>
    public const string UserCreated = nameof(UserCreated);

    /// <summary>
    /// An existing user's profile was updated via the admin portal
    /// </summary>
    public const string UserUpdated = nameof(UserUpdated);

    /// <summary>
    /// A user account was deleted via the admin portal
    /// </summary>
    public const string UserDeleted = nameof(UserDeleted);

    /// <summary>
    /// A user's email address was directly changed via the admin portal
    /// </summary>
    public const string UserEmailChanged = nameof(UserEmailChanged);

    /// <summary>
    /// A user's password was reset via the admin portal
    /// </summary>
    public const string UserPasswordReset = nameof(UserPasswordReset);

    /// <summary>
    /// A user account was locked out via the admin portal
    /// </summary>
    public const string UserLockedOut = nameof(UserLockedOut);

    /// <summary>
    /// A user account was unlocked by an administrator
    /// </summary>
    public const string UserUnlocked = nameof(UserUnlocked);

    /// <summary>
    /// A role was assigned to a user via the admin portal
    /// </summary>
    public const string UserRoleAssigned = nameof(UserRoleAssigned);

    /// <summary>
    /// A role was removed from a user via the admin portal
    /// </summary>
    public const string UserRoleRemoved = nameof(UserRoleRemoved);

    /// <summary>
    /// All active sessions for a user were revoked via the admin portal
    /// </summary>
    public const string UserTokensRevoked = nameof(UserTokensRevoked);

    /// <summary>
    /// A claim was added to a user via the admin portal
    /// </summary>
    public const string UserClaimAdded = nameof(UserClaimAdded);

    /// <summary>
    /// A claim was removed from a user via the admin portal
    /// </summary>
    public const string UserClaimRemoved = nameof(UserClaimRemoved);

    #endregion

    #region Role events

    /// <summary>
    /// A new role was created via the admin portal
    /// </summary>
    public const string RoleCreated = nameof(RoleCreated);

    /// <summary>
    /// A role was deleted via the admin portal
    /// </summary>
    public const string RoleDeleted = nameof(RoleDeleted);

    /// <summary>
    /// A claim was added to a role via the admin portal
    /// </summary>
    public const string RoleClaimAdded = nameof(RoleClaimAdded);

    /// <summary>
    /// A claim was removed from a role via the admin portal
    /// </summary>
    public const string RoleClaimRemoved = nameof(RoleClaimRemoved);

    #endregion

    #region Client events

    /// <summary>
    /// A new OIDC client application was created via the admin portal
    /// </summary>
    public const string ClientCreated = nameof(ClientCreated);

    /// <summary>
    /// An existing OIDC client application was updated via the admin portal
    /// </summary>
    public const string ClientUpdated = nameof(ClientUpdated);

    /// <summary>
    /// An OIDC client application was deleted via the admin portal
    /// </summary>
    public const string ClientDeleted = nameof(ClientDeleted);

    /// <summary>
    /// An OIDC client application was cloned via the admin portal
    /// </summary>
    public const string ClientCloned = nameof(ClientCloned);

    /// <summary>
    /// All active tokens for a client were revoked via the admin portal
    /// </summary>
    public const string ClientTokensRevoked = nameof(ClientTokensRevoked);

    #endregion

    #region ApiScope events

    /// <summary>
    /// A new OIDC API scope was created via the admin portal
    /// </summary>
    public const string ApiScopeCreated = nameof(ApiScopeCreated);

    /// <summary>
    /// An existing OIDC API scope was updated via the admin portal
    /// </summary>
    public const string ApiScopeUpdated = nameof(ApiScopeUpdated);

    /// <summary>
    /// An OIDC API scope was deleted via the admin portal
    /// </summary>
    public const string ApiScopeDeleted = nameof(ApiScopeDeleted);

    #endregion

    #region ApiResource events

    /// <summary>
    /// A new OIDC API resource was created via the admin portal
    /// </summary>
    public const string ApiResourceCreated = nameof(ApiResourceCreated);

    /// <summary>
    /// An existing OIDC API resource was updated via the admin portal
    /// </summary>
    public const string ApiResourceUpdated = nameof(ApiResourceUpdated);

    /// <summary>
    /// An OIDC API resource was deleted via the admin portal
    /// </summary>
    public const string ApiResourceDeleted = nameof(ApiResourceDeleted);

    /// <summary>
    /// An OIDC API resource was cloned via the admin portal
    /// </summary>
    public const string ApiResourceCloned = nameof(ApiResourceCloned);

    #endregion
}
