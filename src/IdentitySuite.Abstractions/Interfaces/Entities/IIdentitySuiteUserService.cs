/*
 * Defines user management over IIdentitySuiteUser, returning IdentityResult for changes and plain
 * values for queries. It covers creation, lookup by id, name, email, external login or
 * ClaimsPrincipal, passwords, roles, claims, email and phone confirmation, passkeys, external
 * logins and authentication tokens, two-factor setup, recovery codes and lockout. Token methods
 * come in pairs: a Generate call returns the token that a matching confirm, change or reset call
 * takes.
 */
using System.Security.Claims;
using Microsoft.AspNetCore.Identity;

namespace IdentitySuite.Abstractions.Interfaces.Entities;

public interface IIdentitySuiteUserService
{
    /// <summary>
    /// Gives access to the IdentityOptions, which hold password, lockout, sign-in and token
    /// settings.
    /// </summary>
    IdentityOptions Options { get; }
    /// <summary>
    /// Lets callers check for stamp support before relying on security-stamp members such as
    /// GetSecurityStampAsync.
    /// </summary>
    bool SupportsUserSecurityStamp { get; }
    /// <summary>
    /// Returns a new instance synchronously with no IdentityResult; pass it to a CreateAsync
    /// overload to store it.
    /// </summary>
    IIdentitySuiteUser CreateUser();
    Task<IIdentitySuiteUser?> FindByEmailAsync(string email);
    Task<IIdentitySuiteUser?> FindByIdAsync(string userId);
    Task<IIdentitySuiteUser?> FindByNameAsync(string userName);
    Task<IdentityResult> CreateAsync(IIdentitySuiteUser user);
    Task<IdentityResult> CreateAsync(IIdentitySuiteUser user, string password);
    /// <summary>
    /// auditDetails defaults to null, so callers with nothing to record can omit it.
    /// </summary>
    Task<IdentityResult> UpdateAsync(IIdentitySuiteUser user, Dictionary<string, string>? auditDetails = null);
    Task<IdentityResult> DeleteAsync(IIdentitySuiteUser user);
    Task<IdentityResult> AddPasswordAsync(IIdentitySuiteUser user, string password);
    Task<IdentityResult> RemovePasswordAsync(IIdentitySuiteUser user);
    /// <summary>
    /// Adds several roles in one call; AddToRoleAsync adds one.
    /// </summary>
    Task<IdentityResult> AddToRolesAsync(IIdentitySuiteUser user, IEnumerable<string> roles);
    Task<IdentityResult> AddToRoleAsync(IIdentitySuiteUser user, string role);
    Task<IdentityResult> RemoveFromRoleAsync(IIdentitySuiteUser user, string role);
    Task<IdentityResult> AddClaimsAsync(IIdentitySuiteUser user, IEnumerable<Claim> claims);
    Task<IdentityResult> AddClaimAsync(IIdentitySuiteUser user, Claim claim);
    Task<IdentityResult> RemoveClaimAsync(IIdentitySuiteUser user, Claim claim);
    Task<bool> IsInRoleAsync(IIdentitySuiteUser user, string role);
    Task<bool> IsEmailConfirmedAsync(IIdentitySuiteUser user);
    Task<bool> IsPhoneNumberConfirmedAsync(IIdentitySuiteUser user);
    Task<bool> IsLockedOutAsync(IIdentitySuiteUser user);
    Task<string?> GetUserNameAsync(IIdentitySuiteUser user);
    Task<string?> GetPhoneNumberAsync(IIdentitySuiteUser user);
    Task<string?> GetEmailAsync(IIdentitySuiteUser user);
    /// <summary>
    /// Passkeys are addressed by a raw credential id byte array in GetPasskeyAsync and
    /// RemovePasskeyAsync, while AddOrUpdatePasskeyAsync takes the whole UserPasskeyInfo.
    /// </summary>
    Task<IList<UserPasskeyInfo>> GetPasskeysAsync(IIdentitySuiteUser user);
    Task<string> GetUserIdAsync(IIdentitySuiteUser user);
    Task<IdentityResult> AddOrUpdatePasskeyAsync(IIdentitySuiteUser user, UserPasskeyInfo passKey);
    Task<UserPasskeyInfo?> GetPasskeyAsync(IIdentitySuiteUser user, byte[] credentialId);
    Task<bool> HasPasswordAsync(IIdentitySuiteUser user);
    Task<IdentityResult> AddLoginAsync(IIdentitySuiteUser user, ExternalLoginInfo loginInfo);
    Task<IList<UserLoginInfo>> GetLoginsAsync(IIdentitySuiteUser user);
    Task<string?> GetAuthenticatorKeyAsync(IIdentitySuiteUser user);
    Task<bool> GetTwoFactorEnabledAsync(IIdentitySuiteUser user);
    Task<int> CountRecoveryCodesAsync(IIdentitySuiteUser user);
    Task<bool> CheckPasswordAsync(IIdentitySuiteUser user, string password);
    Task<IIdentitySuiteUser?> FindByLoginAsync(string loginProvider, string providerKey);
    Task<IList<Claim>> GetClaimsAsync(IIdentitySuiteUser user);
    /// <summary>
    /// Resolves the stored user from a ClaimsPrincipal; GetUserId reads just the id string and may
    /// return null.
    /// </summary>
    Task<IIdentitySuiteUser?> GetUserAsync(ClaimsPrincipal user);
    string? GetUserId(ClaimsPrincipal user);
    Task<IdentityResult> ChangePasswordAsync(IIdentitySuiteUser user, string currentPassword, string newPassword);
    Task<IList<string>> GetRolesAsync(IIdentitySuiteUser user);
    /// <summary>
    /// Pairs with ConfirmEmailAsync, which takes the returned token.
    /// </summary>
    Task<string> GenerateEmailConfirmationTokenAsync(IIdentitySuiteUser user);
    Task<IdentityResult> ConfirmEmailAsync(IIdentitySuiteUser user, string token);
    /// <summary>
    /// Takes the token from GenerateChangeEmailTokenAsync, which is generated for the same
    /// newEmail.
    /// </summary>
    Task<IdentityResult> ChangeEmailAsync(IIdentitySuiteUser user, string newEmail, string token);
    Task<IdentityResult> SetUserNameAsync(IIdentitySuiteUser user, string userName);
    /// <summary>
    /// Pairs with ResetPasswordAsync, which takes this token and the new password.
    /// </summary>
    Task<string> GeneratePasswordResetTokenAsync(IIdentitySuiteUser user);
    Task<IdentityResult> SetTwoFactorEnabledAsync(IIdentitySuiteUser user, bool enabled);
    Task<string> GenerateChangeEmailTokenAsync(IIdentitySuiteUser user, string newEmail);
    Task<bool> VerifyTwoFactorTokenAsync(IIdentitySuiteUser user, string tokenProvider, string token);
    /// <summary>
    /// number sets how many codes to generate; CountRecoveryCodesAsync reports a count of codes.
    /// </summary>
    Task<IEnumerable<string>> GenerateNewTwoFactorRecoveryCodesAsync(IIdentitySuiteUser user, int number);
    Task<IdentityResult> ResetAuthenticatorKeyAsync(IIdentitySuiteUser user);
    Task<IdentityResult> RemoveLoginAsync(IIdentitySuiteUser user, string loginProvider, string providerKey);
    Task<IdentityResult> RemovePasskeyAsync(IIdentitySuiteUser user, byte[] credentialId);
    /// <summary>
    /// phoneNumber is nullable, so null is an accepted value.
    /// </summary>
    Task<IdentityResult> SetPhoneNumberAsync(IIdentitySuiteUser user, string? phoneNumber);
    Task<IdentityResult> ResetPasswordAsync(IIdentitySuiteUser user, string token, string newPassword);
    Task<string?> GetSecurityStampAsync(IIdentitySuiteUser user);
    Task<string> GenerateTwoFactorTokenAsync(IIdentitySuiteUser user, string tokenProvider);
    /// <summary>
    /// Authentication tokens are addressed by loginProvider and tokenName, and the set call takes a
    /// nullable value.
    /// </summary>
    Task<string?> GetAuthenticationTokenAsync(IIdentitySuiteUser user, string loginProvider, string tokenName);
    Task<IdentityResult> SetAuthenticationTokenAsync(IIdentitySuiteUser user, string loginProvider, string tokenName, string? tokenValue);
    Task<IdentityResult> RemoveAuthenticationTokenAsync(IIdentitySuiteUser user, string loginProvider, string tokenName);
    /// <summary>
    /// lockoutEnd is nullable; SetLockoutEnabledAsync is a separate switch for whether lockout
    /// applies.
    /// </summary>
    Task<IdentityResult> SetLockoutEndDateAsync(IIdentitySuiteUser user, DateTimeOffset? lockoutEnd);
    Task<IdentityResult> SetLockoutEnabledAsync(IIdentitySuiteUser user, bool enabled);
}
