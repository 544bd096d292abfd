namespace IdentitySuite.Abstractions.Models.Metrics;

/// <summary>
/// Represents a single rate-limit evaluation record persisted to the metrics database.
/// </summary>
public class RateLimitMetricEntry
{
    /// <summary>
    /// UTC timestamp of the request evaluation.
    /// </summary>
    public DateTime Timestamp { get; set; }

    /// <summary>
    /// Policy name applied to this request (e.g. "oidc-critical-endpoints").
    /// </summary>
    public string Policy { get; set; } = string.Empty;

    /// <summary>
    /// Target endpoint path (e.g. "/connect/token").
    /// </summary>
    public string Endpoint { get; set; } = string.Empty;

    /// <summary>
    /// Partition key used to track this request (IP, Client ID, or User ID).
    /// </summary>
    public string PartitionKey { get; set; } = string.Empty;

    /// <summary>
    /// Client IP address (if applicable/partitioned by IP).
    /// </summary>
    public string ClientIp { get; set; } = string.Empty;

    /// <summary>
    /// User-Agent string (trimmed if exceeding 512 chars).
    /// </summary>
    public string UserAgent { get; set; } = string.Empty;

    /// <summary>
    /// Whether the request was allowed or denied by the rate limiter.
    /// </summary>
    public bool Allowed { get; set; }

    /// <summary>
    /// Time taken to acquire a permit or reject, in milliseconds.
    /// </summary>
    public double AcquisitionTimeMs { get; set; }

    /// <summary>
    /// Human-readable rejection reason if request was denied (e.g. "Concurrent Limit Exceeded").
    /// </summary>
    public string? RejectionReason { get; set; }

    /// <summary>
    /// Suggested Retry-After duration in seconds if provided by limiter.
    /// </summary>
    public int? RetryAfterSeconds { get; set; }
}
