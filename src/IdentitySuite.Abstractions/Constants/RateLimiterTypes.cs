namespace IdentitySuite.Abstractions.Constants;

/// <summary>
/// Represents the key names to access the <see cref="System.Threading.RateLimiting.RateLimitPartition"/> collection
/// </summary>
public static class RateLimiterTypes
{
    /// <summary>
    /// Critical OIDC endpoints that process credential or authorization codes (token, revocation, introspection, device).
    /// Applied per <see cref="HttpContext.Connection.RemoteIpAddress"/>.
    /// </summary>
    public const string OidcCriticalEndpoints = "oidc-critical-endpoints";

    /// <summary>
    /// Default OIDC endpoints not specifying a policy (authorize, userinfo, logout).
    /// Applied per <see cref="HttpContext.Connection.RemoteIpAddress"/>.
    /// </summary>
    public const string OidcDefaultEndpoints = "oidc-default-endpoints";

    /// <summary>
    /// OIDC endpoints that can be rate limited per client (token, authorize, introspect).
    /// Applied per client_id (or IP if client_id is not available).
    /// </summary>
    public const string OidcClientEndpoints = "oidc-client-endpoints";

    /// <summary>
    /// Global endpoints for the application.
    /// Applied per <see cref="HttpContext.Connection.RemoteIpAddress"/>.
    /// </summary>
    public const string GlobalEndpoints = "global-endpoints";

    /// <summary>
    /// Identity endpoints for the application (login, recovery, etc.).
    /// Applied per <see cref="HttpContext.Connection.RemoteIpAddress"/>.
    /// </summary>
    public const string IdentityEndpoints = "identity-endpoints";
}
