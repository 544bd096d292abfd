namespace IdentitySuite.Abstractions.Models.Dashboard;

/// <summary>
/// Login volume over a configurable lookback window, split by outcome.
/// Each point covers a 1-hour bucket. Used by the dashboard to render
/// success/failure/lockout trend charts.
/// </summary>
public sealed class LoginTrend
{
    /// <summary>
    /// Hourly buckets across the lookback window, ordered oldest to newest.
    /// Buckets with no login activity are still included with all counts at zero.
    /// </summary>
    public IReadOnlyList<LoginTrendPoint> Points { get; init; } = [];

    /// <summary>
    /// Total successful logins across the entire window.
    /// Convenience accessor for the dashboard's headline KPI.
    /// </summary>
    public int TotalSuccessful { get; init; }

    /// <summary>
    /// Total failed login attempts across the entire window.
    /// </summary>
    public int TotalFailed { get; init; }

    /// <summary>
    /// Total lockouts triggered across the entire window.
    /// </summary>
    public int TotalLockedOut { get; init; }
}
