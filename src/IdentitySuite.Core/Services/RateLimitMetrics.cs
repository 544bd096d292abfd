/*
 * In-memory store of rate-limit samples. Writers append under a lock until the cap is reached.
 * Every report first copies the entries inside its time window through Since, then computes on
 * that copy outside the lock. Per-client and per-policy figures come from shared static helpers.
 * CleanupOldDataAsync is the only place entries are removed, so without it the store stays full
 * and every new sample is refused.
 */
using System.Security.Cryptography;
using System.Text;
using IdentitySuite.Abstractions.Interfaces;
using IdentitySuite.Abstractions.Models.Metrics;
using IdentitySuite.Abstractions.Models.Options;

namespace IdentitySuite.Core.Services;

/// <summary>
/// Keeps the recorded rate-limit entries in memory, at most <see cref="RateLimitMetricsOptions.MaxEntries"/>
/// (a write past that is refused and logged), and answers every report from them.
/// </summary>
public sealed class RateLimitMetrics(ILogger<RateLimitMetrics> logger, RateLimitMetricsOptions options) : IRateLimitMetrics
{
    /// <summary>
    /// Caps both top lists in GetSummaryAsync; GetTopClientsAsync uses its caller's count instead.
    /// </summary>
    private const int TopCount = 5;
    /// <summary>
    /// Entries are only ever appended; nothing relies on queue order for age, since Since and the
    /// cleanup both filter on Timestamp.
    /// </summary>
    private readonly Queue<RateLimitMetricEntry> entries = new();
    private readonly Lock sync = new();

    public Task RecordRequestAsync(RateLimitMetricEntry entry)
    {
        lock (sync)
        {
            // A full store keeps its older entries and refuses the new one; the warning is logged
            // after the lock is released, once for every refused write.
            if (entries.Count < options.MaxEntries)
            {
                entries.Enqueue(entry);
                return Task.CompletedTask;
            }
        }
        logger.LogWarning("Rate-limit metrics are full ({MaxEntries} entries): the entry for {ClientIp} on {Policy} is refused.",
            options.MaxEntries, entry.ClientIp, entry.Policy);
        return Task.CompletedTask;
    }

    public Task<MetricsSummary> GetSummaryAsync(TimeSpan period)
    {
        var recorded = Since(DateTime.UtcNow - period);
        var clients = Clients(recorded);
        // The denial rate is a percentage, so 3 denied out of 12 gives 25.0, and an empty window
        // gives 0 instead of dividing by zero. Only the two top lists are cut to TopCount;
        // TotalUniqueClients counts every client in the window.
        return Task.FromResult(new MetricsSummary
        {
            GeneratedAt = DateTime.UtcNow,
            Period = period,
            OverallDenialRate = recorded.Count > 0 ? (double)recorded.Count(e => !e.Allowed) / recorded.Count * 100.0 : 0.0,
            TotalUniqueClients = clients.Count,
            PolicyStats = recorded.GroupBy(e => e.Policy).ToDictionary(g => g.Key, g => Policy(g.Key, [.. g])),
            TopClientsByRequests = [.. Busiest(clients).Take(TopCount)],
            SuspiciousClients = [.. Suspicious(clients).Take(TopCount)],
            HourlyTimeSeries = Series(recorded, TimeSpan.FromHours(1)),
            EndpointPopularity = recorded.GroupBy(e => e.Endpoint).ToDictionary(g => g.Key, g => (long)g.Count())
        });
    }

    public Task<PolicyStatistics?> GetPolicyStatsAsync(string policyName, TimeSpan period)
    {
        // An empty result gives null rather than statistics, which also keeps Policy's Average
        // from throwing on an empty list.
        var recorded = Since(DateTime.UtcNow - period).Where(e => e.Policy == policyName).ToList();
        return Task.FromResult(recorded.Count == 0 ? null : Policy(policyName, recorded));
    }

    /// <summary>
    /// Sorted by most requests first; OrderByDescending is stable, so ties keep the order in which
    /// each IP first appears in the window.
    /// </summary>
    public Task<List<ClientStatistics>> GetTopClientsAsync(int count, TimeSpan period)
        => Task.FromResult(Busiest(Clients(Since(DateTime.UtcNow - period))).Take(count).ToList());

    /// <summary>
    /// Not capped: every client whose IsSuspicious holds is returned, ordered by DenialRate from
    /// highest to lowest.
    /// </summary>
    public Task<List<ClientStatistics>> GetSuspiciousClientsAsync(TimeSpan period)
        => Task.FromResult(Suspicious(Clients(Since(DateTime.UtcNow - period))).ToList());

    public Task<List<TimeSeriesPoint>> GetTimeSeriesAsync(TimeSpan period, TimeSpan interval)
        => Task.FromResult(Series(Since(DateTime.UtcNow - period), interval));

    public Task<Dictionary<string, object>> GetRealTimeStatsAsync()
    {
        var now = DateTime.UtcNow;
        // The last-minute list and totalEntries are read under separate locks, so a write in
        // between can make them disagree.
        var lastMinute = Since(now.AddMinutes(-1));
        int total;
        lock (sync)
        {
            total = entries.Count;
        }
        return Task.FromResult(new Dictionary<string, object>
        {
            ["timestamp"] = now,
            ["requestsLastMinute"] = lastMinute.Count,
            ["deniedLastMinute"] = lastMinute.Count(e => !e.Allowed),
            ["activeClients"] = lastMinute.Select(e => e.ClientIp).Distinct().Count(),
            ["averageAcquisitionTimeMs"] = lastMinute.Count > 0 ? lastMinute.Average(e => e.AcquisitionTimeMs) : 0.0,
            ["totalEntries"] = total
        });
    }

    public Task CleanupOldDataAsync(TimeSpan retentionPeriod)
    {
        var cutoff = DateTime.UtcNow - retentionPeriod;
        int removed;
        lock (sync)
        {
            // The queue is rebuilt from the kept entries rather than dequeued from the front, so
            // an old entry that sits behind a newer one is removed as well.
            var kept = entries.Where(e => e.Timestamp >= cutoff).ToList();
            removed = entries.Count - kept.Count;
            entries.Clear();
            kept.ForEach(entries.Enqueue);
        }
        logger.LogDebug("Removed {Count} rate-limit metric entries older than {Cutoff}.", removed, cutoff);
        return Task.CompletedTask;
    }

    private List<RateLimitMetricEntry> Since(DateTime from)
    {
        lock (sync)
        {
            // ToList runs inside the lock, so callers get their own copy and can query it without
            // holding the lock.
            return entries.Where(e => e.Timestamp >= from).ToList();
        }
    }

    /// <summary>
    /// Called only with a non-empty list, either a GroupBy group or the list already checked in
    /// GetPolicyStatsAsync, because Average throws on an empty sequence.
    /// </summary>
    private static PolicyStatistics Policy(string policyName, List<RateLimitMetricEntry> recorded) => new()
    {
        PolicyName = policyName,
        TotalRequests = recorded.Count,
        DeniedRequests = recorded.Count(e => !e.Allowed),
        UniqueClients = recorded.Select(e => e.ClientIp).Distinct().Count(),
        AverageAcquisitionTimeMs = recorded.Average(e => e.AcquisitionTimeMs)
    };

    /// <summary>
    /// One ClientStatistics per IP. UserAgentHash is 16 hex digits (64 bits) of the SHA-256 of that
    /// IP's last user agent in the window, so a client that changes agent shows only its latest
    /// one.
    /// </summary>
    private static List<ClientStatistics> Clients(List<RateLimitMetricEntry> recorded)
        => recorded.GroupBy(e => e.ClientIp).Select(g => new ClientStatistics
        {
            ClientIp = g.Key,
            UserAgentHash = Convert.ToHexString(SHA256.HashData(Encoding.UTF8.GetBytes(g.Last().UserAgent)))[..16],
            TotalRequests = g.Count(),
            DeniedRequests = g.Count(e => !e.Allowed),
            FirstSeenTime = g.Min(e => e.Timestamp),
            LastSeenTime = g.Max(e => e.Timestamp),
            EndpointsAccessed = [.. g.Select(e => e.Endpoint).Distinct()],
            PolicyBreakdown = g.GroupBy(e => e.Policy).ToDictionary(p => p.Key, p => (long)p.Count())
        }).ToList();

    private static IEnumerable<ClientStatistics> Busiest(List<ClientStatistics> clients) => clients.OrderByDescending(c => c.TotalRequests);

    private static IEnumerable<ClientStatistics> Suspicious(List<ClientStatistics> clients)
        => clients.Where(c => c.IsSuspicious).OrderByDescending(c => c.DenialRate);

    /// <summary>
    /// Each timestamp is floored to a multiple of the interval counted from DateTime's zero; with
    /// one hour, 10:47:12 falls in the 10:00:00 bucket. Keys are labelled UTC, and intervals with
    /// no entries produce no point.
    /// </summary>
    private static List<TimeSeriesPoint> Series(List<RateLimitMetricEntry> recorded, TimeSpan interval)
        => recorded.GroupBy(e => new DateTime(e.Timestamp.Ticks - e.Timestamp.Ticks % interval.Ticks, DateTimeKind.Utc))
            .OrderBy(g => g.Key)
            .Select(g => new TimeSeriesPoint
            {
                Timestamp = g.Key,
                AllowedCount = g.Count(e => e.Allowed),
                DeniedCount = g.Count(e => !e.Allowed),
                AverageResponseTime = g.Average(e => e.AcquisitionTimeMs),
                UniqueClients = g.Select(e => e.ClientIp).Distinct().Count()
            }).ToList();
}
