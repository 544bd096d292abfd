using IdentitySuite.Abstractions.Constants;

namespace IdentitySuite.Abstractions.Models.Audit;

/// <summary>
/// Event types of the admin audit trail. The flat names are the values stored in AdminAuditLog.EventType
/// (see <see cref="AdminAuditEventTypes"/>); the nested names are the ones the services write, and carry
/// the stored value of the event they mean.
/// </summary>
public static class AuditEventTypes
{
    public const string UserUpdated = AdminAuditEventTypes.UserUpdated;
    public const string UserEmailChanged = AdminAuditEventTypes.UserEmailChanged;
    public const string UserLockedOut = AdminAuditEventTypes.UserLockedOut;
    public const string UserUnlocked = AdminAuditEventTypes.UserUnlocked;
    public const string UserRoleAssigned = AdminAuditEventTypes.UserRoleAssigned;
    public const string UserRoleRemoved = AdminAuditEventTypes.UserRoleRemoved;
    public const string UserClaimAdded = AdminAuditEventTypes.UserClaimAdded;
    public const string UserClaimRemoved = AdminAuditEventTypes.UserClaimRemoved;
    public const string RoleClaimAdded = AdminAuditEventTypes.RoleClaimAdded;
    public const string RoleClaimRemoved = AdminAuditEventTypes.RoleClaimRemoved;
    public const string ClientCreated = AdminAuditEventTypes.ClientCreated;
    public const string ClientUpdated = AdminAuditEventTypes.ClientUpdated;
    public const string ClientDeleted = AdminAuditEventTypes.ClientDeleted;
    public const string ClientCloned = AdminAuditEventTypes.ClientCloned;
    public const string ApiScopeCreated = AdminAuditEventTypes.ApiScopeCreated;
    public const string ApiScopeUpdated = AdminAuditEventTypes.ApiScopeUpdated;
    public const string ApiScopeDeleted = AdminAuditEventTypes.ApiScopeDeleted;
    public const string ApiResourceCreated = AdminAuditEventTypes.ApiResourceCreated;
    public const string ApiResourceUpdated = AdminAuditEventTypes.ApiResourceUpdated;
    public const string ApiResourceDeleted = AdminAuditEventTypes.ApiResourceDeleted;
    public const string ApiResourceCloned = AdminAuditEventTypes.ApiResourceCloned;

    public static class User
    {
        public const string Created = AdminAuditEventTypes.UserCreated;
        public const string Updated = AdminAuditEventTypes.UserUpdated;
        public const string Deleted = AdminAuditEventTypes.UserDeleted;
        public const string RoleAdded = AdminAuditEventTypes.UserRoleAssigned;
        public const string RoleRemoved = AdminAuditEventTypes.UserRoleRemoved;
        public const string LockoutEnabled = AdminAuditEventTypes.UserLockedOut;
        public const string LockoutDisabled = AdminAuditEventTypes.UserUnlocked;
        public const string ClaimAdded = AdminAuditEventTypes.UserClaimAdded;
        public const string ClaimRemoved = AdminAuditEventTypes.UserClaimRemoved;
        public const string EmailChanged = AdminAuditEventTypes.UserEmailChanged;
        public const string PasswordResetCompleted = AdminAuditEventTypes.UserPasswordReset;
        public const string LoginAdded = "UserLoginAdded";
        public const string LoginRemoved = "UserLoginRemoved";
        public const string PasswordAdded = "UserPasswordAdded";
        public const string PasswordRemoved = "UserPasswordRemoved";
        public const string PasswordChanged = "UserPasswordChanged";
        public const string PasswordResetSent = "UserPasswordResetSent";
        public const string EmailConfirmationSent = "UserEmailConfirmationSent";
        public const string EmailConfirmed = "UserEmailConfirmed";
        public const string EmailChangeSent = "UserEmailChangeSent";
        public const string NameChanged = "UserNameChanged";
        public const string PhoneNumberChanged = "UserPhoneNumberChanged";
        public const string TwoFactorEnabled = "UserTwoFactorEnabled";
        public const string TwoFactorDisabled = "UserTwoFactorDisabled";
        public const string TwoFactorVerified = "UserTwoFactorVerified";
        public const string TwoFactorFailed = "UserTwoFactorFailed";
    }

    public static class Passkey
    {
        public const string Registered = "PasskeyRegistered";
        public const string Removed = "PasskeyRemoved";
    }
}
