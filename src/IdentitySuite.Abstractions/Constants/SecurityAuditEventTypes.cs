namespace IdentitySuite.Abstractions.Constants;

/// <summary>
/// Canonical values for <c>SecurityAuditEvent.EventType</c>. Grouped by security domain.
/// The string values are persisted in the <c>SecurityAuditEvents</c> table — do not change them.
/// </summary>
public static class SecurityAuditEventTypes
{
    /// <summary>
    /// An authorization decision by the OpenID Connect authorize endpoint
    /// (<c>/connect/authorize</c>): a grant was issued or an OAuth/OIDC
    /// protocol error (<c>invalid_client</c>, <c>access_denied</c>, …)
    /// was answered. Emitted once per authorization modal — interactive
    /// <c>code</c> flow only. The actual grant (code→token exchange) is
    /// recorded separately as <see cref="TokenIssued" />.
    /// </summary>
    public const string Authorization = "Authorization";

    // ── Login ──
    public const string LoginSuccess = "LoginSuccess";
    public const string LoginFailed = "LoginFailed";
    public const string LoginLockedOut = "LoginLockedOut";
    public const string SoftEmailLoginSuccess = "SoftEmailLoginSuccess";

    // ── Two-factor (TOTP + Email) ──
    public const string TwoFactorSuccess = "TwoFactorSuccess";
    public const string TwoFactorFailed = "TwoFactorFailed";
    public const string RecoveryCodeUsed = "RecoveryCodeUsed";

    // ── External ──
    public const string ExternalLoginSuccess = "ExternalLoginSuccess";
    public const string ExternalLoginFailed = "ExternalLoginFailed";

    // ── Passkeys (FIDO2) ──
    public const string PasskeyLoginSuccess = "PasskeyLoginSuccess";
    public const string PasskeyLoginFailed = "PasskeyLoginFailed";

    // ── Tokens ──
    /// <summary>A single OAuth token was issued by <c>/connect/token</c> (every grant type).</summary>
    public const string TokenIssued = "TokenIssued";

    /// <summary>
    /// A refresh token was revoked at the server — <c>/connect/logout</c>,
    /// refresh-token rotation, or the admin endpoint below.
    /// </summary>
    public const string TokenRevoked = "TokenRevoked";

    /// <summary>A user's entire token family was invalidated by her/his own logout.</summary>
    public const string TokensRevokedAll = "TokensRevokedAll";

    /// <summary>
    /// An administrator purged an OpenIddict client's orphaned tokens
    /// (<c>AdminService.PurgeOrphanTokens</c> — the SPA "Purge orphan tokens" action).
    /// EventData carries the counts.
    /// </summary>
    public const string TokensRevokedByClient = "TokensRevokedByClient";
}
