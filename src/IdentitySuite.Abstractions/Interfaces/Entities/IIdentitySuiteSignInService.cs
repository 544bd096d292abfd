/*
 * Defines the sign-in operations for IIdentitySuiteUser: password, claims, external-provider,
 * passkey and two-factor sign-in, plus sign-out, remembered-client checks, security-stamp
 * validation and principal creation. Several operations come as overload pairs in which the longer
 * form adds a nullable clientId, which lets callers pass the client the sign-in is for.
 */
using System.Security.Claims;
using IdentitySuite.Abstractions.Models.Account;
using Microsoft.AspNetCore.Authentication;
using Microsoft.AspNetCore.Identity;

namespace IdentitySuite.Abstractions.Interfaces.Entities;

public interface IIdentitySuiteSignInService
{
    Task<SignInResult> PasswordSignInAsync(IIdentitySuiteUser user, string password, bool isPersistent, bool lockoutOnFailure);
    Task<SignInResult> PasswordSignInAsync(IIdentitySuiteUser user, string password, bool isPersistent, bool lockoutOnFailure, string? clientId);
    Task SignInWithClaimsAsync(IIdentitySuiteUser user, bool isPersistent, IEnumerable<Claim> claims);
    Task SignInWithClaimsAsync(IIdentitySuiteUser user, bool isPersistent, IEnumerable<Claim> claims, string? clientId);
    Task SignInAsync(IIdentitySuiteUser user, bool isPersistent, string? authenticationMethod = null);
    Task SignOutAsync();
    Task ForgetTwoFactorClientAsync();
    /// <summary>
    /// Both passkey option builders return their options as a string, and creation takes a
    /// PasskeyUserEntity rather than an IIdentitySuiteUser.
    /// </summary>
    Task<string> MakePasskeyRequestOptionsAsync(IIdentitySuiteUser user);
    Task<string> MakePasskeyCreationOptionsAsync(PasskeyUserEntity passkeyUser);
    Task<bool> IsTwoFactorClientRememberedAsync(IIdentitySuiteUser user);
    Task<bool> CanSignInAsync(IIdentitySuiteUser user);
    Task<bool> ValidateSecurityStampAsync(IIdentitySuiteUser user, string securityStamp);
    Task<ClaimsPrincipal> CreateUserPrincipalAsync(IIdentitySuiteUser user);
    Task RefreshSignInAsync(IIdentitySuiteUser user);
    Task<IEnumerable<AuthenticationScheme>> GetExternalAuthenticationSchemesAsync();
    AuthenticationProperties ConfigureExternalAuthenticationProperties(string provider, string? redirectUrl, string? userId = null);
    /// <summary>
    /// The result is nullable, so callers must handle a missing login; expectedXsrf defaults to
    /// null.
    /// </summary>
    Task<ExternalLoginInfo?> GetExternalLoginInfoAsync(string? expectedXsrf = null);
    /// <summary>
    /// Three overloads: the shorter ones drop clientId, then bypassTwoFactor.
    /// </summary>
    Task<SignInResult> ExternalLoginSignInAsync(string loginProvider, string providerKey, bool isPersistent);
    Task<SignInResult> ExternalLoginSignInAsync(string loginProvider, string providerKey, bool isPersistent, bool bypassTwoFactor);
    Task<SignInResult> ExternalLoginSignInAsync(string loginProvider, string providerKey, bool isPersistent, bool bypassTwoFactor, string? clientId);
    /// <summary>
    /// Assertion yields the suite's own result type, while attestation returns Identity's
    /// PasskeyAttestationResult.
    /// </summary>
    Task<IdentitySuitePasskeyAssertionResult> PerformPasskeyAssertionAsync(string credentialJson);
    Task<IdentitySuitePasskeyAssertionResult> PerformPasskeyAssertionAsync(string credentialJson, string? clientId);
    Task<PasskeyAttestationResult> PerformPasskeyAttestationAsync(string credentialJson);
    /// <summary>
    /// The result is nullable, so check it before starting a two-factor sign-in.
    /// </summary>
    Task<IIdentitySuiteUser?> GetTwoFactorAuthenticationUserAsync();
    Task<SignInResult> TwoFactorRecoveryCodeSignInAsync(string recoveryCode);
    Task<SignInResult> TwoFactorAuthenticatorSignInAsync(string code, bool isPersistent, bool rememberClient);
    /// <summary>
    /// provider names the two-factor token provider, while the authenticator and recovery-code
    /// variants above take no provider.
    /// </summary>
    Task<SignInResult> TwoFactorSignInAsync(string provider, string code, bool isPersistent, bool rememberClient);
    Task<SignInResult> TwoFactorSignInAsync(string provider, string code, bool isPersistent, bool rememberClient, string? clientId);
}
