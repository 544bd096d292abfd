namespace IdentitySuite.Abstractions.Models.Options;

/// <summary>
/// Sub-section of RateLimiting settings controlling database metrics buffering,
/// persistence, and rollups.
/// </summary>
public class RateLimitMetricsOptions
{
    /// <summary>
    /// Maximum queue size for buffered metrics entries.
    /// Writes are rejected with a published Trace if this capacity is hit.
    /// Default is 100,000.
    /// </summary>
    public int MaxEntries { get; set; } = 100_000;

    /// <summary>
    /// How long detailed raw logs are kept in the database before being purged (BackgroundService).
    /// Parsable as TimeSpan string format (e.g. "1.00:00:00" for 24 hours).
    /// Default is 24 hours.
    /// </summary>
    public string RawRetention { get; set; } = "1.00:00:00";
}
