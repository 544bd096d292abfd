/*
 * Records rate-limit request entries and queries them over a time period: an overall summary,
 * statistics for one policy (null when absent), top and suspicious clients, a time series at a
 * given interval, real-time figures as a string-keyed map, and cleanup for a retention period.
 */
using IdentitySuite.Abstractions.Models.Metrics;

namespace IdentitySuite.Abstractions.Interfaces;

public interface IRateLimitMetrics
{
    Task RecordRequestAsync(RateLimitMetricEntry entry);
    Task<MetricsSummary> GetSummaryAsync(TimeSpan period);
    Task<PolicyStatistics?> GetPolicyStatsAsync(string policyName, TimeSpan period);
    Task<List<ClientStatistics>> GetTopClientsAsync(int count, TimeSpan period);
    Task<List<ClientStatistics>> GetSuspiciousClientsAsync(TimeSpan period);
    Task<List<TimeSeriesPoint>> GetTimeSeriesAsync(TimeSpan period, TimeSpan interval);
    Task<Dictionary<string, object>> GetRealTimeStatsAsync();
    Task CleanupOldDataAsync(TimeSpan retentionPeriod);
}
