namespace IdentitySuite.Abstractions.Models.Options;

/// <summary>
/// Controls which OAuth 2.0 / OpenID Connect flows are enabled on this authorization server.
/// All flows are disabled by default. The Authorization Code flow (with PKCE) is the
/// recommended flow for all client types (SPA, mobile, backend and machine-to-machine).
/// Enable additional flows only when you have a concrete use case.
/// </summary>
public class FlowConfiguration
{
    // ------------------------------------------------------------------ //
    // Standard RFC flows (recommended)
    // ------------------------------------------------------------------ //

    /// <summary>
    /// Enables the Authorization Code flow (RFC 6749 §4.1).
    /// This is the most secure user-interactive flow and is recommended for all client types.
    /// Set this to <c>true</c> to enable it.
    /// </summary>
    /// <remarks>
    /// Always use PKCE ("Proof Key for Code Exchange") on top of Authorization Code.
    /// OpenIddict enforces PKCE when <see cref="RequireProofKeyForCodeExchange"/> is <c>true</c>.
    /// </remarks>
    public bool AllowAuthorizationCodeFlow { get; set; }

    /// <summary>
    /// Enables the Hybrid flow (OAuth 2.0 Multiple Response Types, RFC 6749 §3.1.1 /
    /// OpenID Connect Core 3.3).
    /// <para>
    /// The client receives an <b>authorization code</b> <em>and</em> one or more tokens
    /// (e.g. <c>id_token</c>, <c>token</c>) from the authorization endpoint in a single
    /// request. The code is then exchanged for an <em>access token</em> at the token endpoint.
    /// </para>
    /// <para>
    /// <b>Warning:</b> Hybrid flow is riskier than the pure Authorization Code flow because
    /// some tokens are exposed directly in the browser URL (front-channel delivery).
    /// Only enable this flow when the client genuinely requires immediate access to an
    /// <c>id_token</c> (e.g. certain native desktop or legacy clients).
    /// Pair it with PKCE and short-lived tokens to mitigate exposure.
    /// </para>
    /// </summary>
    public bool AllowHybridFlow { get; set; }

    /// <summary>
    /// Client Credentials flow (RFC 6749 §4.4 / OAuth 2.0 Client Credentials Grant).
    /// <para>
    /// A <b>machine-to-machine</b> flow in which the application authenticates using its own
    /// credentials (<c>client_id</c> + <c>client_secret</c> or a private-key JWT) and receives an
    /// access token directly from the token endpoint — no user interaction or redirect is involved.
    /// </para>
    /// <para>
    /// Typical use cases: background jobs, microservices calling other APIs, automated integrations.
    /// Set to <c>true</c> to enable.
    /// </para>
    /// </summary>
    public bool AllowClientCredentialsFlow { get; set; }

    /// <summary>
    /// Refresh Token flow (RFC 6749 §6).
    /// <para>
    /// Allows clients to exchange a previously issued <b>refresh token</b> for a new
    /// access token (and optionally a new refresh token) without requiring the user to
    /// log in again. This enables long-lived sessions while keeping access tokens short-lived.
    /// </para>
    /// <para>
    /// OpenIddict always allows refresh token exchange for clients that request the
    /// <c>offline_access</c> scope, regardless of this setting. Set this flag to <c>true</c>
    /// to enable refresh-token processing on the server.
    /// </para>
    /// </summary>
    public bool AllowRefreshTokenFlow { get; set; }

    // ------------------------------------------------------------------ //
    // Legacy / discouraged flows
    // ------------------------------------------------------------------ //

    /// <summary>
    /// Resource Owner Password Credentials (ROPC) flow (RFC 6749 §4.3).
    /// <para>
    /// The user authenticates by sending their username and password <b>directly</b> to the
    /// <c>/connect/token</c> endpoint. The client application collects those credentials itself.
    /// </para>
    /// <para>
    /// <b>⚠️ Strongly discouraged.</b> This flow:
    /// <list type="bullet">
    ///   <item>Exposes user credentials to the client application.</item>
    ///   <item>Bypasses the server's own login UI (no MFA, no phishing protection).</item>
    ///   <item>Is explicitly deprecated in OAuth 2.0 Security Best Practice (RFC 9700).</item>
    /// </list>
    /// Only enable this for legacy migration scenarios where the client cannot open a browser.
    /// </para>
    /// </summary>
    public bool AllowPasswordFlow { get; set; }

    // ------------------------------------------------------------------ //
    // Device flow
    // ------------------------------------------------------------------ //

    /// <summary>
    /// Device Authorization flow (RFC 8628 — OAuth 2.0 Device Grant).
    /// <para>
    /// Designed for <b>input-constrained devices</b> (TVs, IoT sensors, printers, CLIs)
    /// that cannot open a browser directly. The device displays a short <em>user code</em>
    /// and a verification URL; the user authenticates on a secondary device (phone, laptop)
    /// while the input-constrained device polls the token endpoint until access is granted.
    /// </para>
    /// <b>Enable only if your operational environment uses input-constrained devices.</b>
    /// For regular web/mobile/SPA clients, use <see cref="AllowAuthorizationCodeFlow"/>.
    /// </summary>
    public bool AllowDeviceAuthorizationFlow { get; set; }

    // ------------------------------------------------------------------ //
    // Security / behavioural flags
    // ------------------------------------------------------------------ //

    /// <summary>
    /// OpenID Connect Implicit flow (<c>response_type=id_token</c> and/or <c>token</c>,
    /// no authorization code exchange — OIDC Core 3.2).
    /// <para>
    /// <b>⚠️ Legacy — do not enable for new integrations.</b> The implicit flow delivers
    /// tokens directly in the URL fragment, which is vulnerable to token injection attacks
    /// and interception by malicious browser extensions.
    /// Security Best Practice (RFC 9700) recommends Authorization Code + PKCE for ALL
    /// client types — including public clients such as SPAs.
    /// </para>
    /// </summary>
    public bool AllowImplicitFlow { get; set; }

    /// <summary>
    /// Requires Proof Key for Code Exchange (PKCE, RFC 7636) on every authorization code request.
    /// <para>
    /// <b>Strongly recommended — set this to <c>true</c>.</b>
    /// PKCE adds a <c>code_verifier</c> / <c>code_challenge</c> pair that binds the
    /// authorization code to the original client instance, preventing authorization code
    /// interception attacks even when client secrets are not available.
    /// </para>
    /// <para>
    /// All major OAuth 2.0 security specifications (RFC 9700, FAPI, OIDC for certified
    /// eKYC) mandate PKCE for all authorization code flows.
    /// </para>
    /// </summary>
    public bool RequireProofKeyForCodeExchange { get; set; }

    /// <summary>
    /// Requires Pushed Authorization Requests (PAR, RFC 9126) for all authorization requests.
    /// <para>
    /// When <c>true</c>, clients cannot embed authorization parameters directly in the
    /// browser redirect URL. Instead they must call the <c>/connect/par</c> endpoint
    /// first (server-to-server, secure back-channel), receive a
    /// <c>urn:ietf:params:oauth:request_uri:…</c> reference, and redirect the browser
    /// to that short URI.
    /// </para>
    /// <para>
    /// This prevents authorization parameter tampering and phishing via crafted URLs.
    /// PAR must also be enabled in OpenIddict via
    /// <c>AllowPushedAuthorizationRequests</c> on the server builder.
    /// </para>
    /// </summary>
    public bool RequirePushedAuthorizationRequests { get; set; }

    /// <summary>
    /// Allows requests to the token endpoint that carry <b>no client credentials</b>
    /// (no <c>client_id</c> or <c>client_secret</c>).
    /// <para>
    /// <b>⚠️ Never enable in production.</b> This setting is intended only for explicit
    /// testing scenarios where a test tool cannot attach credentials to token requests.
    /// Disabling it (the secure default) ensures that every token request is attributable
    /// to a known, registered client.
    /// </para>
    /// </summary>
    public bool AcceptAnonymousClients { get; set; }

    /// <summary>
    /// Enables the <c>/connect/userinfo</c> endpoint (OpenID Connect Core 5.3).
    /// <para>
    /// Returns identity claims (name, email, etc.) for a user whose <c>id_token</c>
    /// or <c>access_token</c> was previously obtained. Keep enabled for standard OIDC
    /// Provider setups.
    /// </para>
    /// </summary>
    public bool EnableUserInfoEndpoint { get; set; } = true;
}
