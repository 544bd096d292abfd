using IdentitySuite.Abstractions.Models.Certificate;

namespace IdentitySuite.Abstractions.Models.Dashboard;

/// <summary>
/// Aggregated, cross-entity system state surfaced on the administrative dashboard.
/// Composes the current counts, certificate status, and recent login outcomes so
/// the dashboard can render in a single round-trip rather than five.
/// </summary>
public sealed class DashboardSnapshot
{
    /// <summary>
    /// Total number of users in the tenant.
    /// </summary>
    public int TotalUsers { get; init; }

    /// <summary>
    /// Number of users currently locked out.
    /// </summary>
    public int LockedOutUsers { get; init; }

    /// <summary>
    /// Number of users who have not confirmed their email.
    /// </summary>
    public int UnconfirmedUsers { get; init; }

    /// <summary>
    /// Total number of roles in the tenant.
    /// </summary>
    public int TotalRoles { get; init; }

    /// <summary>
    /// Total number of registered OAuth/OIDC clients.
    /// </summary>
    public int TotalClients { get; init; }

    /// <summary>
    /// Number of tokens issued in the last 24 hours.
    /// </summary>
    public int IssuedTokensLast24h { get; init; }

    /// <summary>
    /// Number of currently active (non-revoked, non-expired) refresh tokens.
    /// </summary>
    public int ActiveRefreshTokens { get; init; }

    /// <summary>
    /// Signing and encryption key metadata for expiry monitoring.
    /// </summary>
    public CertificatesDetails Certificates { get; init; } = default!;
}
