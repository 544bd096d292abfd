/*
 * Decides one request's outcome. The blacklist is checked before the whitelist, so an address on
 * both is refused. Only addresses on neither list reach the partitioned limiter, whose lease
 * decides between allowed and 429. The caller's shouldRecordMetrics callback is handed the denial
 * flag and chooses whether a metric entry is stored. Blacklisted and whitelisted requests take no
 * permit and record nothing.
 */
using System.Diagnostics;
using System.Threading.RateLimiting;
using IdentitySuite.Abstractions.Interfaces;
using IdentitySuite.Abstractions.Models.Metrics;
using IdentitySuite.Abstractions.Models.Options;
using Microsoft.Extensions.Options;

namespace IdentitySuite.Core.Services;

/// <summary>
/// Refuses blacklisted IPs, lets whitelisted ones pass, and otherwise takes a permit of the
/// "policy:partitionKey" partition of the registered limiter.
/// </summary>
public sealed class RateLimitEnforcer(
    PartitionedRateLimiter<string> limiter,
    IRateLimitMetrics metrics,
    IOptions<IdentitySuiteOptions> options) : IRateLimitEnforcer
{
    private const int MaxUserAgentLength = 512;

    /// <summary>
    /// With no remote address the literal "unknown" is returned, so all such requests share one IP
    /// string.
    /// </summary>
    public string GetClientIpAddress(HttpContext httpContext)
        => httpContext.Connection.RemoteIpAddress?.ToString() ?? "unknown";

    public async Task<RateLimitDecision> EnforceAsync(string policyName, string partitionKey, string clientIp, string endpoint,
        string userAgent, Func<bool, bool> shouldRecordMetrics, CancellationToken cancellationToken)
    {
        var rateLimiting = options.Value.RateLimiting;
        if (rateLimiting.BlacklistedIPs.Contains(clientIp))
        {
            return new RateLimitDecision(RateLimitOutcome.Blacklisted, StatusCodes.Status403Forbidden, "ip_blacklisted", null,
                "Requests from this address are not accepted.");
        }

        if (rateLimiting.WhitelistedIPs.Contains(clientIp))
        {
            return new RateLimitDecision(RateLimitOutcome.Whitelisted, StatusCodes.Status200OK, null, null, null);
        }

        var stopwatch = Stopwatch.StartNew();
        using var lease = await limiter.AcquireAsync($"{policyName}:{partitionKey}", 1, cancellationToken);
        stopwatch.Stop();

        // Retry-After is rounded up to whole seconds, so 1.2 s gives 2; a limiter that sets no
        // such metadata leaves it null.
        int? retryAfterSeconds = lease.TryGetMetadata(MetadataName.RetryAfter, out var retryAfter)
            ? (int)Math.Ceiling(retryAfter.TotalSeconds)
            : null;
        var denied = !lease.IsAcquired;

        if (shouldRecordMetrics(denied))
        {
            // The stored user agent is cut to 512 characters. AcquisitionTimeMs covers the whole
            // AcquireAsync call, including any time spent waiting in the limiter's queue.
            await metrics.RecordRequestAsync(new RateLimitMetricEntry
            {
                Timestamp = DateTime.UtcNow,
                Policy = policyName,
                Endpoint = endpoint,
                PartitionKey = partitionKey,
                ClientIp = clientIp,
                UserAgent = userAgent.Length > MaxUserAgentLength ? userAgent[..MaxUserAgentLength] : userAgent,
                Allowed = !denied,
                AcquisitionTimeMs = stopwatch.Elapsed.TotalMilliseconds,
                RejectionReason = denied ? "Rate limit exceeded" : null,
                RetryAfterSeconds = denied ? retryAfterSeconds : null
            });
        }

        return denied
            ? new RateLimitDecision(RateLimitOutcome.Denied, StatusCodes.Status429TooManyRequests, "rate_limit_exceeded", retryAfterSeconds,
                $"Too many requests for '{policyName}'. Try again later.")
            : new RateLimitDecision(RateLimitOutcome.Allowed, StatusCodes.Status200OK, null, null, null);
    }
}
