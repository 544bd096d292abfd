namespace IdentitySuite.Abstractions.Models.Options;

public class RateLimitPolicy
{
    /// <summary>
    /// Maximum number of requests allowed within the specified window.
    /// </summary>
    public int PermitLimit { get; set; }

    /// <summary>
    /// Number of divisions of the window used to control the time slots when requests are counted.
    /// Increase the number for a more granular and responsive control.
    /// </summary>
    public int SegmentsPerWindow { get; set; }

    /// <summary>
    /// Duration of the time window for counting requests.
    /// E.g.: "00:05:00" for 5 minutes, "01:00:00" for 1 hour.
    /// </summary>
    public string Window { get; set; }

    /// <summary>
    /// Maximum number of requests held in the queue after the limit is exceeded.
    /// With QueueLimit = 0, requests are rejected immediately.
    /// Only used when <see cref="PermitLimit"/> value was exceeded for specified window(time).
    ///  </summary>
    public int QueueLimit { get; set; } = 0;

    /// <summary>
    /// Whether the counter is automatically replenished with each passing segment.
    /// </summary>
    public bool AutoReplenishment { get; set; }
}
