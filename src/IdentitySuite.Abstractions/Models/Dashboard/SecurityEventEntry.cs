namespace IdentitySuite.Abstractions.Models.Dashboard;

/// <summary>
/// A normalized security event consumed by the dashboard. Produced by
/// <c>IIdentityDashboardService.GetRecentSecurityEventsAsync</c> and the
/// per-user variant by projecting the rows of <c>AuditEntry.SecurityLogs</c>.
/// </summary>
public sealed class SecurityEventEntry
{
    /// <summary>
    /// Normalized event-type identifier (uppercase) — e.g.
    /// <c>USER_LOGIN_SUCCESS</c>, <c>USER_LOGIN_FAILED</c>,
    /// <c>ACCOUNT_LOCKED_OUT</c>.
    /// </summary>
    public required string EventType { get; init; }

    /// <summary>
    /// Identifier of the user whose actions the event records.
    /// </summary>
    public string? UserId { get; init; }

    /// <summary>
    /// Display name of the user. Null when the underlying client/user
    /// row has been deleted.
    /// </summary>
    public string? UserName { get; init; }

    /// <summary>
    /// Identifier of the OAuth/OIDC application at whose boundary the event fired.
    /// </summary>
    public string? ClientId { get; init; }

    /// <summary>
    /// Whether the event represents a successful authentication or an authentication failure.
    /// </summary>
    public required bool Success { get; init; }

    /// <summary>
    /// Optional classification of why the event failed — always null on successful events.
    /// </summary>
    public string? FailureReason { get; init; }

    /// <summary>
    /// Optional originating IP address. Populated when the application emits the
    /// event with the upstream request's <c>RemoteIpAddress</c>.
    /// </summary>
    public string? IpAddress { get; init; }

    /// <summary>
    /// Point in time the event was recorded.
    /// </summary>
    public required DateTimeOffset OccurredOn { get; init; }
}
