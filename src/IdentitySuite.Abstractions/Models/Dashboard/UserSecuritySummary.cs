namespace IdentitySuite.Abstractions.Models.Dashboard;

/// <summary>
/// Per-user roll-up of security activity, intended to be displayed on a selected
/// user's profile in the admin UI. Counts and the last-login timestamp are derived
/// from the user's recent <c>AuditEntry.SecurityLogs</c> rows. <see cref="RecentEvents"/>
/// carries the raw rows for direct rendering in a results table.
/// </summary>
public sealed class UserSecuritySummary
{
    /// <summary>
    /// Identifier of the user this summary is scoped to.
    /// </summary>
    public string? UserId { get; init; }

    /// <summary>
    /// Count of recent successful logins attributable to the user within the lookback window.
    /// </summary>
    public int RecentLoginSuccess { get; init; }

    /// <summary>
    /// Count of recent failed login attempts attributable to the user within the lookback window.
    /// </summary>
    public int RecentLoginFailed { get; init; }

    /// <summary>
    /// Count of recent lockout events attributable to the user within the lookback window.
    /// </summary>
    public int RecentLockouts { get; init; }

    /// <summary>
    /// Timestamp of the most recent successful login, or null if the user has
    /// never logged in within the lookback window.
    /// </summary>
    public DateTimeOffset? LastLoginOn { get; init; }

    /// <summary>
    /// Recent security events for the user, newest first.
    /// </summary>
    public IReadOnlyList<SecurityEventEntry> RecentEvents { get; init; } = [];
}
