namespace IdentitySuite.Abstractions.Models.Options;

/// <summary>
/// Holds the URI sets for every OpenIddict-served endpoint.
/// The raw values stored here are the "unprefixed" paths injected from configuration
/// (e.g. <c>"connect/authorize"</c>).
/// </summary>
public class Endpoint
{
    /// <summary>OAuth 2.0 / OIDC authorization endpoint paths.</summary>
    public HashSet<string> AuthorizationUris { get; set; } = ["connect/authorize", "connect/consent"];

    /// <summary>OpenID Connect session-end (logout) endpoint paths.</summary>
    public HashSet<string> EndSessionUris { get; set; } = ["connect/Logout"];

    /// <summary>
    /// OpenID Connect Token Introspection endpoint paths (RFC 7662)
    /// </summary>
    public HashSet<string> IntrospectionUris { get; set; } = ["connect/introspect"];

    /// <summary>OAuth 2.0 token endpoint paths.</summary>
    public HashSet<string> TokenUris { get; set; } = ["connect/token"];

    /// <summary>
    /// OAuth 2.0 Device Authorization endpoint paths (RFC 8628 — Device Flow).
    /// Only serves requests when <see cref="FlowConfiguration.AllowDeviceAuthorizationFlow"/> is <c>true</c>.
    /// </summary>
    public HashSet<string> DeviceUris { get; set; } = ["connect/device"];

    public HashSet<string> EndUserVerificationUris { get; set; } = ["connect/verify"];

    /// <summary>OpenID Connect UserInfo endpoint paths.</summary>
    public HashSet<string> UserInfoUris { get; set; } = ["connect/userinfo"];

    /// <summary>
    /// OAuth 2.0 Pushed Authorization Requests (PAR) endpoint paths (RFC 9126).
    /// <para>
    /// <b>Recommended for all clients.</b> PAR allows a confidential client to send the
    /// authorization parameters over a secure back-channel before initiating the browser
    /// redirect, making authorization URLs opaque and tamper-proof.
    /// </para>
    /// Only serves requests when <see cref="FlowConfiguration.RequirePushedAuthorizationRequests"/>
    /// is <c>true</c>.
    /// </summary>
    public HashSet<string> PushedAuthorizationUris { get; set; } = ["connect/par"];
}
