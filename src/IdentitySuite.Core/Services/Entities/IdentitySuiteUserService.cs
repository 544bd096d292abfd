/*
 * Wraps ASP.NET Core Identity's UserManager<TUser> behind the non-generic
 * IIdentitySuiteUserService, casting each IIdentitySuiteUser argument to TUser before delegating
 * to the manager. Each mutating call awaits the manager and records an admin audit event through
 * TrackUserEvent only when the returned IdentityResult succeeded, while plain lookups and reads
 * pass straight through without auditing. Email, email-change and password-reset token generation,
 * and two-factor verification, are audited without a success check because they return a string or
 * bool rather than an IdentityResult. TrackUserEvent names the affected user as the target and
 * asks GetActor for the caller, which reads claims from the current HTTP request and falls back to
 * "System".
 */
using System.Security.Claims;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Identity;
using IdentitySuite.Abstractions.Constants;
using IdentitySuite.Abstractions.Data.Entities;
using IdentitySuite.Abstractions.Interfaces;
using IdentitySuite.Abstractions.Interfaces.Entities;
using IdentitySuite.Abstractions.Models.Audit;

namespace IdentitySuite.Core.Services.Entities;

/// <summary>
/// TUser must derive from IdentitySuiteUser&lt;TKey&gt; and have a parameterless constructor so
/// CreateUser can build one with new TUser(). Every (TUser) cast below requires callers to pass
/// users created by this service or returned from its lookups; any other IIdentitySuiteUser
/// implementation makes the cast throw InvalidCastException before the manager is reached.
/// </summary>
internal sealed class IdentitySuiteUserService<TUser, TKey> : IIdentitySuiteUserService
    where TUser : IdentitySuiteUser<TKey>, new()
    where TKey : IEquatable<TKey>
{
    /// <summary>
    /// The three dependencies are set once by the constructor and are not reassigned anywhere in
    /// this class; every method reaches the store, the audit sink and the request only through
    /// them.
    /// </summary>
    private UserManager<TUser> userManager;
    private IAuditService auditService;
    private IHttpContextAccessor httpContextAccessor;

    public IdentitySuiteUserService(
        UserManager<TUser> userManager,
        IAuditService auditService,
        IHttpContextAccessor httpContextAccessor)
    {
        this.userManager = userManager;
        this.auditService = auditService;
        this.httpContextAccessor = httpContextAccessor;
    }

    /// <summary>
    /// Both properties read straight through to the manager, so callers see the same configuration
    /// and store capabilities the manager uses when validating and persisting.
    /// </summary>
    public IdentityOptions Options => userManager.Options;
    public bool SupportsUserSecurityStamp => userManager.SupportsUserSecurityStamp;

    // User CRUD — delegates to UserManager<TUser>
    public IIdentitySuiteUser CreateUser() => new TUser();

    /// <summary>
    /// The manager runs its user validators and persists the user; an audit event is written only
    /// when the returned result succeeded, so failed validation leaves no trace in the audit log.
    /// </summary>
    public async Task<IdentityResult> CreateAsync(IIdentitySuiteUser user)
    {
        var result = await userManager.CreateAsync((TUser)user);
        if (result.Succeeded)
            TrackUserEvent(AuditEventTypes.User.Created, user);
        return result;
    }

    /// <summary>
    /// Same as the overload above, but the manager also validates and hashes the password; the
    /// password itself never reaches the audit details.
    /// </summary>
    public async Task<IdentityResult> CreateAsync(IIdentitySuiteUser user, string password)
    {
        var result = await userManager.CreateAsync((TUser)user, password);
        if (result.Succeeded)
            TrackUserEvent(AuditEventTypes.User.Created, user);
        return result;
    }

    /// <summary>
    /// Caller-supplied details are wrapped in AuditDetails only when the dictionary is non-null; a
    /// null dictionary gives an Updated event with no details at all.
    /// </summary>
    public async Task<IdentityResult> UpdateAsync(IIdentitySuiteUser user, Dictionary<string, string>? auditDetails = null)
    {
        var result = await userManager.UpdateAsync((TUser)user);
        if (result.Succeeded)
            TrackUserEvent(AuditEventTypes.User.Updated, user, auditDetails is not null ? new AuditDetails(auditDetails) : null);
        return result;
    }

    public async Task<IdentityResult> DeleteAsync(IIdentitySuiteUser user)
    {
        var result = await userManager.DeleteAsync((TUser)user);
        if (result.Succeeded)
            TrackUserEvent(AuditEventTypes.User.Deleted, user);
        return result;
    }

    public async Task<IdentityResult> AddToRolesAsync(IIdentitySuiteUser user, IEnumerable<string> roles)
    {
        // The role sequence is materialised once so the manager and the audit string see the same
        // items without enumerating a lazy source twice. For example ["Admin", "Editor"] is
        // recorded as roles = "Admin, Editor".
        var roleList = roles.ToList();
        var result = await userManager.AddToRolesAsync((TUser)user, roleList);
        if (result.Succeeded)
            TrackUserEvent(AuditEventTypes.User.RoleAdded, user, new AuditDetails([("roles", string.Join(", ", roleList))]));
        return result;
    }

    public async Task<IdentityResult> AddToRoleAsync(IIdentitySuiteUser user, string role)
    {
        var result = await userManager.AddToRoleAsync((TUser)user, role);
        if (result.Succeeded)
            TrackUserEvent(AuditEventTypes.User.RoleAdded, user, new AuditDetails([("role", role)]));
        return result;
    }

    public async Task<IdentityResult> RemoveFromRoleAsync(IIdentitySuiteUser user, string role)
    {
        var result = await userManager.RemoveFromRoleAsync((TUser)user, role);
        if (result.Succeeded)
            TrackUserEvent(AuditEventTypes.User.RoleRemoved, user, new AuditDetails([("role", role)]));
        return result;
    }

    public async Task<IdentityResult> SetLockoutEndDateAsync(IIdentitySuiteUser user, DateTimeOffset? lockoutEnd)
    {
        // The event type depends only on whether lockoutEnd is null: any non-null value, including
        // one already in the past, is logged as LockoutEnabled, and null is logged as
        // LockoutDisabled.
        var result = await userManager.SetLockoutEndDateAsync((TUser)user, lockoutEnd);
        if (result.Succeeded)
            TrackUserEvent(lockoutEnd is not null ? AuditEventTypes.User.LockoutEnabled : AuditEventTypes.User.LockoutDisabled, user);
        return result;
    }

    public async Task<IdentityResult> SetLockoutEnabledAsync(IIdentitySuiteUser user, bool enabled)
    {
        // Here the flag itself picks the event, so true logs LockoutEnabled and false logs
        // LockoutDisabled when the manager succeeds.
        var result = await userManager.SetLockoutEnabledAsync((TUser)user, enabled);
        if (result.Succeeded)
            TrackUserEvent(enabled ? AuditEventTypes.User.LockoutEnabled : AuditEventTypes.User.LockoutDisabled, user);
        return result;
    }

    /// <summary>
    /// Lookups return the manager's TUser, which converts implicitly to the interface; null is
    /// passed back unchanged when no user matches, and none of these reads is audited.
    /// </summary>
    public async Task<IIdentitySuiteUser?> FindByEmailAsync(string email) => await userManager.FindByEmailAsync(email);
    public async Task<IIdentitySuiteUser?> FindByIdAsync(string userId) => await userManager.FindByIdAsync(userId);
    public async Task<IIdentitySuiteUser?> FindByNameAsync(string userName) => await userManager.FindByNameAsync(userName);
    public async Task<bool> IsInRoleAsync(IIdentitySuiteUser user, string role) => await userManager.IsInRoleAsync((TUser)user, role);
    public async Task<string?> GetUserNameAsync(IIdentitySuiteUser user) => await userManager.GetUserNameAsync((TUser)user);
    public async Task<string?> GetPhoneNumberAsync(IIdentitySuiteUser user) => await userManager.GetPhoneNumberAsync((TUser)user);
    public async Task<string?> GetEmailAsync(IIdentitySuiteUser user) => await userManager.GetEmailAsync((TUser)user);
    public async Task<IList<UserPasskeyInfo>> GetPasskeysAsync(IIdentitySuiteUser user) => await userManager.GetPasskeysAsync((TUser)user);
    public async Task<string?> GetUserIdAsync(IIdentitySuiteUser user) => await userManager.GetUserIdAsync((TUser)user);

    public async Task<IdentityResult> AddOrUpdatePasskeyAsync(IIdentitySuiteUser user, UserPasskeyInfo passKey)
    {
        // The raw credential id bytes are stored in the audit details as Base64, e.g. bytes 1, 2,
        // 3 become "AQID"; the same method handles both registering a new passkey and updating an
        // existing one, and both log Passkey.Registered.
        var result = await userManager.AddOrUpdatePasskeyAsync((TUser)user, passKey);
        if (result.Succeeded)
            TrackUserEvent(AuditEventTypes.Passkey.Registered, user, new AuditDetails([("credentialId", Convert.ToBase64String(passKey.CredentialId))]));
        return result;
    }

    public async Task<UserPasskeyInfo?> GetPasskeyAsync(IIdentitySuiteUser user, byte[] credentialId)
        => await userManager.GetPasskeyAsync((TUser)user, credentialId);
    public async Task<bool> IsEmailConfirmedAsync(IIdentitySuiteUser user) => await userManager.IsEmailConfirmedAsync((TUser)user);
    public async Task<bool> HasPasswordAsync(IIdentitySuiteUser user) => await userManager.HasPasswordAsync((TUser)user);
    public async Task<IdentityResult> AddLoginAsync(IIdentitySuiteUser user, ExternalLoginInfo loginInfo)
    {
        // Both the provider name and the provider key of the linked external login are written to
        // the audit details on success.
        var result = await userManager.AddLoginAsync((TUser)user, loginInfo);
        if (result.Succeeded)
            TrackUserEvent(AuditEventTypes.User.LoginAdded, user, new AuditDetails([("provider", loginInfo.LoginProvider), ("providerKey", loginInfo.ProviderKey)]));
        return result;
    }

    public async Task<IList<UserLoginInfo>> GetLoginsAsync(IIdentitySuiteUser user) => await userManager.GetLoginsAsync((TUser)user);
    public async Task<string?> GetAuthenticatorKeyAsync(IIdentitySuiteUser user) => await userManager.GetAuthenticatorKeyAsync((TUser)user);
    public async Task<bool> GetTwoFactorEnabledAsync(IIdentitySuiteUser user) => await userManager.GetTwoFactorEnabledAsync((TUser)user);
    public async Task<int> CountRecoveryCodesAsync(IIdentitySuiteUser user) => await userManager.CountRecoveryCodesAsync((TUser)user);
    public async Task<bool> IsPhoneNumberConfirmedAsync(IIdentitySuiteUser user) => await userManager.IsPhoneNumberConfirmedAsync((TUser)user);
    public async Task<bool> IsLockedOutAsync(IIdentitySuiteUser user) => await userManager.IsLockedOutAsync((TUser)user);
    public async Task<IList<string>> GetRolesAsync(IIdentitySuiteUser user) => await userManager.GetRolesAsync((TUser)user);

    public async Task<IList<Claim>> GetClaimsAsync(IIdentitySuiteUser user) => await userManager.GetClaimsAsync((TUser)user);
    public async Task<IdentityResult> AddClaimsAsync(IIdentitySuiteUser user, IEnumerable<Claim> claims)
    {
        // Claims are materialised once, then each claim becomes a ClaimDetail holding only its
        // type and value for the audit event; issuer and other claim properties are not recorded.
        var claimList = claims.ToList();
        var result = await userManager.AddClaimsAsync((TUser)user, claimList);
        if (result.Succeeded)
            TrackUserEvent(AuditEventTypes.User.ClaimAdded, user, new AuditDetails { Claims = claimList.Select(c => new ClaimDetail { ClaimType = c.Type, ClaimValue = c.Value }).ToList() });
        return result;
    }

    public async Task<IdentityResult> AddClaimAsync(IIdentitySuiteUser user, Claim claim)
    {
        var result = await userManager.AddClaimAsync((TUser)user, claim);
        if (result.Succeeded)
            TrackUserEvent(AuditEventTypes.User.ClaimAdded, user, new AuditDetails { Claims = [new ClaimDetail { ClaimType = claim.Type, ClaimValue = claim.Value }] });
        return result;
    }

    public async Task<IdentityResult> RemoveClaimAsync(IIdentitySuiteUser user, Claim claim)
    {
        // A removal is logged with the same type-and-value shape as an addition, so added and
        // removed claims can be matched in the audit log.
        var result = await userManager.RemoveClaimAsync((TUser)user, claim);
        if (result.Succeeded)
            TrackUserEvent(AuditEventTypes.User.ClaimRemoved, user, new AuditDetails { Claims = [new ClaimDetail { ClaimType = claim.Type, ClaimValue = claim.Value }] });
        return result;
    }

    public async Task<IIdentitySuiteUser?> FindByLoginAsync(string loginProvider, string providerKey) => await userManager.FindByLoginAsync(loginProvider, providerKey);
    public async Task<bool> CheckPasswordAsync(IIdentitySuiteUser user, string password) => await userManager.CheckPasswordAsync((TUser)user, password);
    public async Task<IdentityResult> AddPasswordAsync(IIdentitySuiteUser user, string password)
    {
        // Adding and removing a password are logged as separate events, and the password text is
        // never passed to the audit service.
        var result = await userManager.AddPasswordAsync((TUser)user, password);
        if (result.Succeeded)
            TrackUserEvent(AuditEventTypes.User.PasswordAdded, user);
        return result;
    }

    public async Task<IdentityResult> RemovePasswordAsync(IIdentitySuiteUser user)
    {
        var result = await userManager.RemovePasswordAsync((TUser)user);
        if (result.Succeeded)
            TrackUserEvent(AuditEventTypes.User.PasswordRemoved, user);
        return result;
    }

    public async Task<string> GenerateEmailConfirmationTokenAsync(IIdentitySuiteUser user)
    {
        // No IdentityResult exists here, so the send event is tracked whenever token generation
        // returns; if generation throws, the await rethrows before TrackUserEvent runs. The token
        // itself is not audited.
        var result = await userManager.GenerateEmailConfirmationTokenAsync((TUser)user);
        TrackUserEvent(AuditEventTypes.User.EmailConfirmationSent, user);
        return result;
    }

    public async Task<IdentityResult> ConfirmEmailAsync(IIdentitySuiteUser user, string token)
    {
        var result = await userManager.ConfirmEmailAsync((TUser)user, token);
        if (result.Succeeded)
            TrackUserEvent(AuditEventTypes.User.EmailConfirmed, user);
        return result;
    }

    public async Task<IdentityResult> ChangeEmailAsync(IIdentitySuiteUser user, string newEmail, string token)
    {
        // The old address is read before ChangeEmailAsync runs because the manager updates the
        // same user object; a user without an email is recorded with oldEmail as an empty string.
        var oldEmail = user.Email ?? "";
        var result = await userManager.ChangeEmailAsync((TUser)user, newEmail, token);
        if (result.Succeeded)
            TrackUserEvent(AuditEventTypes.User.EmailChanged, user, new AuditDetails([("oldEmail", oldEmail), ("newEmail", newEmail)]));
        return result;
    }

    public async Task<IdentityResult> SetUserNameAsync(IIdentitySuiteUser user, string userName)
    {
        // Only the new name goes into the details, but TargetName is read from the user after the
        // change, so the event already shows the new name as its target.
        var result = await userManager.SetUserNameAsync((TUser)user, userName);
        if (result.Succeeded)
            TrackUserEvent(AuditEventTypes.User.NameChanged, user, new AuditDetails([("newName", userName)]));
        return result;
    }

    public async Task<string> GeneratePasswordResetTokenAsync(IIdentitySuiteUser user)
    {
        var result = await userManager.GeneratePasswordResetTokenAsync((TUser)user);
        TrackUserEvent(AuditEventTypes.User.PasswordResetSent, user);
        return result;
    }

    public async Task<IdentityResult> SetTwoFactorEnabledAsync(IIdentitySuiteUser user, bool enabled)
    {
        var result = await userManager.SetTwoFactorEnabledAsync((TUser)user, enabled);
        if (result.Succeeded)
            TrackUserEvent(enabled ? AuditEventTypes.User.TwoFactorEnabled : AuditEventTypes.User.TwoFactorDisabled, user);
        return result;
    }

    public async Task<string> GenerateChangeEmailTokenAsync(IIdentitySuiteUser user, string newEmail)
    {
        // Logged unconditionally like the other token generators, with the requested new address
        // in the details; the address only changes later through ChangeEmailAsync.
        var result = await userManager.GenerateChangeEmailTokenAsync((TUser)user, newEmail);
        TrackUserEvent(AuditEventTypes.User.EmailChangeSent, user, new AuditDetails([("newEmail", newEmail)]));
        return result;
    }

    public async Task<bool> VerifyTwoFactorTokenAsync(IIdentitySuiteUser user, string tokenProvider, string? token)
    {
        // A null token is replaced with an empty string before verification. Both outcomes are
        // audited, so failed attempts are logged as TwoFactorFailed and successes as
        // TwoFactorVerified.
        var result = await userManager.VerifyTwoFactorTokenAsync((TUser)user, tokenProvider, token ?? "");
        TrackUserEvent(result ? AuditEventTypes.User.TwoFactorVerified : AuditEventTypes.User.TwoFactorFailed, user);
        return result;
    }

    public async Task<IEnumerable<string>> GenerateNewTwoFactorRecoveryCodesAsync(IIdentitySuiteUser user, int number)
        => await userManager.GenerateNewTwoFactorRecoveryCodesAsync((TUser)user, number) ?? [];

    public async Task<IdentityResult> ResetAuthenticatorKeyAsync(IIdentitySuiteUser user)
    {
        // A reset authenticator key is logged as a generic Updated event, told apart only by its
        // action detail.
        var result = await userManager.ResetAuthenticatorKeyAsync((TUser)user);
        if (result.Succeeded)
            TrackUserEvent(AuditEventTypes.User.Updated, user, new AuditDetails([("action", "resetAuthenticatorKey")]));
        return result;
    }

    public async Task<IdentityResult> RemoveLoginAsync(IIdentitySuiteUser user, string loginProvider, string providerKey)
    {
        var result = await userManager.RemoveLoginAsync((TUser)user, loginProvider, providerKey);
        if (result.Succeeded)
            TrackUserEvent(AuditEventTypes.User.LoginRemoved, user, new AuditDetails([("provider", loginProvider), ("providerKey", providerKey)]));
        return result;
    }

    public async Task<IdentityResult> RemovePasskeyAsync(IIdentitySuiteUser user, byte[] credentialId)
    {
        var result = await userManager.RemovePasskeyAsync((TUser)user, credentialId);
        if (result.Succeeded)
            TrackUserEvent(AuditEventTypes.Passkey.Removed, user, new AuditDetails([("credentialId", Convert.ToBase64String(credentialId))]));
        return result;
    }

    public async Task<IdentityResult> SetPhoneNumberAsync(IIdentitySuiteUser user, string? phoneNumber)
    {
        // A null phone number clears it; the old and new numbers are not written to the audit
        // details.
        var result = await userManager.SetPhoneNumberAsync((TUser)user, phoneNumber);
        if (result.Succeeded)
            TrackUserEvent(AuditEventTypes.User.PhoneNumberChanged, user);
        return result;
    }

    public async Task<IdentityResult> ResetPasswordAsync(IIdentitySuiteUser user, string token, string newPassword)
    {
        // Completing a reset is logged separately from PasswordResetSent, so a request and its
        // completion appear as two events.
        var result = await userManager.ResetPasswordAsync((TUser)user, token, newPassword);
        if (result.Succeeded)
            TrackUserEvent(AuditEventTypes.User.PasswordResetCompleted, user);
        return result;
    }

    public async Task<string?> GetSecurityStampAsync(IIdentitySuiteUser user) => await userManager.GetSecurityStampAsync((TUser)user);

    // User lookup
    public async Task<IIdentitySuiteUser?> GetUserAsync(ClaimsPrincipal user) => await userManager.GetUserAsync(user);
    /// <summary>
    /// This reads the id claim from the principal without touching the store, whereas GetUserAsync
    /// above also loads the user and returns null if it no longer exists.
    /// </summary>
    public string? GetUserId(ClaimsPrincipal user) => userManager.GetUserId(user);

    // Password operations
    public async Task<IdentityResult> ChangePasswordAsync(IIdentitySuiteUser user, string currentPassword, string newPassword)
    {
        var result = await userManager.ChangePasswordAsync((TUser)user, currentPassword, newPassword);
        if (result.Succeeded)
            TrackUserEvent(AuditEventTypes.User.PasswordChanged, user);
        return result;
    }

    /// <summary>
    /// Unlike the email and password-reset token generators, two-factor token generation is not
    /// audited; only verification is.
    /// </summary>
    public async Task<string> GenerateTwoFactorTokenAsync(IIdentitySuiteUser user, string tokenProvider)
        => await userManager.GenerateTwoFactorTokenAsync((TUser)user, tokenProvider);

    public async Task<string?> GetAuthenticationTokenAsync(IIdentitySuiteUser user, string loginProvider, string tokenName)
        => await userManager.GetAuthenticationTokenAsync((TUser)user, loginProvider, tokenName);

    public async Task<IdentityResult> SetAuthenticationTokenAsync(IIdentitySuiteUser user, string loginProvider, string tokenName, string? tokenValue)
    {
        // Only the provider and token name are recorded on success; the token value itself is kept
        // out of the audit details.
        var result = await userManager.SetAuthenticationTokenAsync((TUser)user, loginProvider, tokenName, tokenValue);
        if (result.Succeeded)
            TrackUserEvent(AuditEventTypes.User.Updated, user, new AuditDetails([("action", "authenticationTokenSet"), ("loginProvider", loginProvider), ("tokenName", tokenName)]));
        return result;
    }

    public async Task<IdentityResult> RemoveAuthenticationTokenAsync(IIdentitySuiteUser user, string loginProvider, string tokenName)
    {
        var result = await userManager.RemoveAuthenticationTokenAsync((TUser)user, loginProvider, tokenName);
        if (result.Succeeded)
            TrackUserEvent(AuditEventTypes.User.Updated, user, new AuditDetails([("action", "authenticationTokenRemoved"), ("loginProvider", loginProvider), ("tokenName", tokenName)]));
        return result;
    }

    // Private helpers
    private void TrackUserEvent(string eventType, IIdentitySuiteUser target, IAuditDetails? details = null)
    {
        // Builds one AdminAuditEvent per call: the actor comes from the current request, the
        // target from the user that was acted on, and details are passed through as given, null
        // included. Track is called synchronously and is not awaited here.
        var (actorId, actorName) = GetActor();
        auditService.Track(new AdminAuditEvent
        {
            EventType = eventType,
            ActorId = actorId,
            ActorName = actorName,
            TargetId = target.GetUserId(),
            TargetName = target.UserName,
            TargetType = AdminAuditTargetTypes.User,
            Details = details
        });
    }

    private (string ActorId, string ActorName) GetActor()
    {
        var principal = httpContextAccessor.HttpContext?.User;
        // Actor id prefers the "sub" claim, then the NameIdentifier claim, then "System"; the name
        // prefers "name", then "email", then "System". The two fall back independently, so a
        // principal carrying only NameIdentifier "42" and no name or email claim gives ("42",
        // "System"), and a call with no HttpContext gives ("System", "System").
        var actorId = principal?.FindFirstValue("sub") ?? principal?.FindFirstValue(ClaimTypes.NameIdentifier) ?? "System";
        var actorName = principal?.FindFirstValue("name") ?? principal?.FindFirstValue("email") ?? "System";
        return (actorId, actorName);
    }
}
