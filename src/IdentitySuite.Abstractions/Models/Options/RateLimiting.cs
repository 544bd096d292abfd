namespace IdentitySuite.Abstractions.Models.Options;

/// <summary>
/// Configuration settings for the fixed-window rate limiting mechanism applied to incoming requests.
/// </summary>
public class RateLimiting
{
    /// <summary>
    /// Gets or sets a value indicating whether rate limiting is enabled for incoming requests.
    /// When set to true, the application will enforce request limits to prevent abuse; when false, rate limiting is bypassed.
    /// </summary>
    public bool Enabled { get; set; } = false;

    /// <summary>
    /// Whether to enable the rate-limiting metrics pipeline (middleware, background writer, and API).
    /// Set to false in environments (e.g. load tests, E2E) where metrics overhead should be eliminated.
    /// Defaults to false so the feature is opt-in.
    /// </summary>
    public bool EnableMetrics { get; set; }

    /// <summary>
    /// Metrics pipeline configuration (DB retention, queue capacity, etc.).
    /// </summary>
    public RateLimitMetricsOptions Metrics { get; set; } = new();

    /// <summary>
    /// Validate all configurations values.
    /// </summary>
    public void Validate()
    {
        foreach (var (policyName, policy) in Policies)
        {
            if (policy.PermitLimit <= 0)
            {
                throw new InvalidOperationException($"Policy '{policyName}' Invalid: PermitLimit must be > 0 (read value: {policy.PermitLimit}).");
            }

            if (policy.SegmentsPerWindow <= 0)
            {
                throw new InvalidOperationException($"Policy '{policyName}' invalid: SegmentsPerWindow must be > 0 (read value: {policy.SegmentsPerWindow}).");
            }

            if (!TimeSpan.TryParse(policy.Window, System.Globalization.CultureInfo.InvariantCulture, out var parsedWindow) || parsedWindow <= TimeSpan.Zero)
            {
                throw new InvalidOperationException($"Policy '{policyName}' invalid: Window must be a parsable TimeSpan and > 0 (read value: '{policy.Window}').");
            }

            if (policy.QueueLimit < 0)
            {
                throw new InvalidOperationException($"Policy '{policyName}' invalid: QueueLimit must be >= 0 (read value: {policy.QueueLimit}).");
            }
        }

        // Validate metrics options — always, even when rate limiting itself is disabled,
        // because misconfigured metrics options could cause runtime failures.
        if (Metrics.MaxEntries <= 0)
        {
            throw new InvalidOperationException($"RateLimiting:Metrics invalid: MaxEntries must be > 0 (read value: {Metrics.MaxEntries}).");
        }

        if (!TimeSpan.TryParse(Metrics.RawRetention, System.Globalization.CultureInfo.InvariantCulture, out var parsedRetention) || parsedRetention <= TimeSpan.Zero)
        {
            throw new InvalidOperationException($"RateLimiting:Metrics Invalid: RawRetention must be a parsable TimeSpan and > 0 (read value: '{Metrics.RawRetention}').");
        }

    }

    /// <summary>
    /// Represents a Rate Limiting configuration specifying rules and thresholds
    /// for controlling the rate at which requests are processed.
    /// </summary>
    public Dictionary<string, RateLimitPolicy> Policies { get; set; } = [];

    /// <summary>
    /// Holds whitelisted IPs for bypassing rate limiter rules
    /// </summary>
    public List<string> WhitelistedIPs { get; set; } = [];

    /// <summary>
    /// Holds blacklisted IPs for immediate denials.
    /// </summary>
    public List<string> BlacklistedIPs { get; set; } = [];
}
