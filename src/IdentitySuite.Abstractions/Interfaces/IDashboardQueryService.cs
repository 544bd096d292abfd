using IdentitySuite.Abstractions.Models.Dashboard;

namespace IdentitySuite.Abstractions.Interfaces;

/// <summary>
/// Read-only query service for the admin security dashboard.
/// Aggregates data from both the application database (audit events)
/// and the IdentitySuiteStore database (users, tokens).
/// </summary>
public interface IDashboardQueryService
{
    /// <summary>
    /// Gets the full dashboard snapshot: user counts, token counts, and last-24h event counts.
    /// </summary>
    Task<DashboardSnapshot> GetSnapshotAsync(CancellationToken cancellationToken = default);

    /// <summary>
    /// Gets login success/failure counts bucketed by hour for the given period.
    /// </summary>
    Task<LoginTrend> GetLoginTrendAsync(int hours = 24, CancellationToken cancellationToken = default);

    /// <summary>
    /// Gets token issuance/revocation counts bucketed by hour for the given period.
    /// </summary>
    Task<TokenTrend> GetTokenTrendAsync(int hours = 24, CancellationToken cancellationToken = default);

    /// <summary>
    /// Gets the most recent security audit events.
    /// </summary>
    Task<IReadOnlyList<SecurityEventEntry>> GetRecentSecurityEventsAsync(int count = 50, CancellationToken cancellationToken = default);

    /// <summary>
    /// Gets the most recent admin audit events.
    /// </summary>
    Task<IReadOnlyList<AdminEventEntry>> GetRecentAdminEventsAsync(int count = 50, CancellationToken cancellationToken = default);

    /// <summary>
    /// Gets users approaching the lockout threshold (failed count &gt;= 2 but not yet locked).
    /// </summary>
    Task<IReadOnlyList<AtRiskAccount>> GetAtRiskAccountsAsync(CancellationToken cancellationToken = default);

    /// <summary>
    /// Gets currently locked-out accounts (lockout_end is in the future).
    /// </summary>
    Task<IReadOnlyList<LockedOutAccount>> GetLockedOutAccountsAsync(CancellationToken cancellationToken = default);

    /// <summary>
    /// Gets a per-user security summary (failed attempts, last login, active tokens).
    /// </summary>
    Task<UserSecuritySummary> GetUserSecuritySummaryAsync(string userId, int days = 7, CancellationToken cancellationToken = default);
}
