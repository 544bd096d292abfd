namespace IdentitySuite.Abstractions.Models.Metrics;

/// <summary>
/// Summarized metrics report representing aggregated statistics for a specific period.
/// Combines hourly rollups (historic data) and raw logs (partial current hour).
/// </summary>
public class MetricsSummary
{
    /// <summary>
    /// UTC timestamp when this report was generated.
    /// </summary>
    public DateTime GeneratedAt { get; set; }

    /// <summary>
    /// Time range covered by this report (e.g. 1 hour, 24 hours, 7 days).
    /// </summary>
    public TimeSpan Period { get; set; }

    /// <summary>
    /// Overall percentage of requests denied (0-100).
    /// </summary>
    public double OverallDenialRate { get; set; }

    /// <summary>
    /// Approximate number of unique clients seen during the period.
    /// </summary>
    public long TotalUniqueClients { get; set; }

    /// <summary>
    /// Breakdown of metrics per policy name.
    /// </summary>
    public Dictionary<string, PolicyStatistics> PolicyStats { get; set; } = new();

    /// <summary>
    /// Top 5 client IPs by request volume.
    /// </summary>
    public List<ClientStatistics> TopClientsByRequests { get; set; } = new();

    /// <summary>
    /// Top 5 suspicious client IPs (high denial rate with minimum threshold of requests).
    /// </summary>
    public List<ClientStatistics> SuspiciousClients { get; set; } = new();

    /// <summary>
    /// Chronological timeline split into 1-hour buckets for graph plotting.
    /// </summary>
    public List<TimeSeriesPoint> HourlyTimeSeries { get; set; } = new();

    /// <summary>
    /// Distribution of requests per endpoint path.
    /// </summary>
    public Dictionary<string, long> EndpointPopularity { get; set; } = new();

    /// <summary>
    /// Indicates whether UserAgent hashes are fully preserved or trimmed for privacy.
    /// </summary>
    public bool HasFullRawDetail { get; set; } = true;
}

/// <summary>
/// Detailed statistics for a single client IP.
/// </summary>
public class ClientStatistics
{
    /// <summary>
    /// Client IP address.
    /// </summary>
    public string ClientIp { get; set; } = string.Empty;

    /// <summary>
    /// Truncated SHA-256 hash representation of the User-Agent string.
    /// </summary>
    public string UserAgentHash { get; set; } = string.Empty;

    /// <summary>
    /// Total number of requests made by this IP.
    /// </summary>
    public long TotalRequests { get; set; }

    /// <summary>
    /// Number of requests denied per this IP.
    /// </summary>
    public long DeniedRequests { get; set; }

    /// <summary>
    /// Number of requests allowed.
    /// </summary>
    public long AllowedRequests => TotalRequests - DeniedRequests;

    /// <summary>
    /// Percentage rate of denial (0-100).
    /// </summary>
    public double DenialRate => TotalRequests > 0 ? (double)DeniedRequests / TotalRequests * 100.0 : 0.0;

    /// <summary>
    /// First time this IP was seen in the reporting period.
    /// </summary>
    public DateTime FirstSeenTime { get; set; }

    /// <summary>
    /// Last time this IP was seen in the reporting period.
    /// </summary>
    public DateTime LastSeenTime { get; set; }

    /// <summary>
    /// Unique endpoints accessed by this IP.
    /// </summary>
    public List<string> EndpointsAccessed { get; set; } = new();

    /// <summary>
    /// Breakdown of metrics per policy name for this specific client.
    /// </summary>
    public Dictionary<string, long> PolicyBreakdown { get; set; } = new();

    /// <summary>
    /// Computed directly in summaries: true if DenialRate > 50% AND TotalRequests > 10.
    /// </summary>
    public bool IsSuspicious => DenialRate > 50.0 && TotalRequests > 10;
}

/// <summary>
/// Hourly bucket for time-series graphs.
/// </summary>
public class TimeSeriesPoint
{
    /// <summary>
    /// UTC hour bucket start (e.g. 2026-03-11T14:00:00Z).
    /// </summary>
    public DateTime Timestamp { get; set; }

    /// <summary>
    /// Total requests allowed in this hour.
    /// </summary>
    public long AllowedCount { get; set; }

    /// <summary>
    /// Total requests denied in this hour.
    /// </summary>
    public long DeniedCount { get; set; }

    /// <summary>
    /// Average time taken to acquire limiter slots (ms).
    /// </summary>
    public double AverageResponseTime { get; set; }

    /// <summary>
    /// Unique IPs seen during this hour.
    /// </summary>
    public int UniqueClients { get; set; }

    /// <summary>
    /// Policy filter (if grouped by policy, null for global summary).
    /// </summary>
    public string Policy { get; set; } = string.Empty;
}
