namespace IdentitySuite.Abstractions.Models.Options;

/// <summary>
/// Configuration options for dashboard features and security monitoring.
/// Controls data collection, privacy settings, and display thresholds.
/// </summary>
public class DashboardOptions
{
    /// <summary>
    /// Number of days to retain security event tracking data (at-risk users/clients).
    /// Older events are automatically filtered from statistics and deleted by cleanup jobs.
    /// Set to 0 or negative to disable retention filtering (show all historical data).
    /// Default: 30 days.
    /// </summary>
    public int SecurityEventRetentionDays { get; set; } = 30;

    /// <summary>
    /// Minimum consecutive failed login attempts before a user is considered "at-risk".
    /// Helps filter out occasional mistakes and focus on potential account compromise.
    /// Default: 3 failures.
    /// </summary>
    public int AtRiskFailureThreshold { get; set; } = 3;

    /// <summary>
    /// Whether to track IP addresses for security monitoring and brute force detection.
    /// When disabled, IP addresses are not stored and detection queries are skipped.
    /// Applies to:
    /// - Security event tracking (brute force detection)
    /// - UserSession records (session monitoring with IP addresses)
    /// Disable for GDPR compliance or enhanced privacy requirements.
    /// Default: false.
    /// </summary>
    public bool EnableIpTracking { get; set; }
}
