namespace IdentitySuite.Abstractions.Models.Dashboard;

/// <summary>
/// A single 1-hour bucket of login activity. Successful, failed, and lockout
/// events are aggregated separately so charts can stack or compare outcomes.
/// </summary>
public sealed class LoginTrendPoint
{
    /// <summary>
    /// Inclusive start of the 1-hour bucket (UTC, truncated to the hour).
    /// </summary>
    public required DateTimeOffset Hour { get; init; }

    /// <summary>
    /// Count of successful login events within this hour bucket.
    /// </summary>
    public int Successful { get; init; }

    /// <summary>
    /// Count of failed login attempts within this hour bucket.
    /// </summary>
    public int Failed { get; init; }

    /// <summary>
    /// Count of lockout-triggered events within this hour bucket.
    /// </summary>
    public int LockedOut { get; init; }
}
