/*
 * Registers a singleton partitioned limiter that gives every distinct resource string its own
 * sliding-window limiter, with settings chosen by the policy name before the first colon. The
 * configuration is validated and its windows parsed once at registration, and metrics and enforcer
 * singletons are added beside it. Callers resolve the limiter and pass keys in the "policy:..."
 * shape.
 */
using System.Collections.Concurrent;
using System.Globalization;
using IdentitySuite.Abstractions.Interfaces;
using IdentitySuite.Abstractions.Models.Options;
using IdentitySuite.Core.Services;
using Microsoft.Extensions.Diagnostics.HealthChecks;
using Microsoft.Extensions.Options;
using Microsoft.Extensions.Primitives;
using System.Threading.RateLimiting;

namespace IdentitySuite.Core.Extensions;

public static class RateLimitingExtensions
{
    public static IServiceCollection AddServerRateLimiting(this IServiceCollection services,
        RateLimiting config)
    {
        // Called before any parsing, so whatever Validate rejects fails during service
        // registration.
        config.Validate();

        // Pre-parse durations for hot path — avoids TimeSpan.Parse per request
        var parsedWindows = config.Policies.ToDictionary(
            p => p.Key,
            p => TimeSpan.Parse(p.Value.Window, CultureInfo.InvariantCulture));

        services.AddSingleton<IRateLimitMetrics>(sp =>
            new RateLimitMetrics(sp.GetRequiredService<ILogger<RateLimitMetrics>>(), config.Metrics));
        services.AddSingleton<IRateLimitEnforcer, RateLimitEnforcer>();

        services.AddSingleton<PartitionedRateLimiter<string>>(_ =>
            PartitionedRateLimiter.Create<string, string>(resource =>
            {
                var policyName = resource.Split(':', 2)[0];
                if (config.Policies.TryGetValue(policyName, out var policyConfig))
                {
                    // The window comes from the dictionary pre-parsed from the same policy keys,
                    // so configured policies never parse text here.
                    return RateLimitPartition.GetSlidingWindowLimiter(resource, _ =>
                        new SlidingWindowRateLimiterOptions
                        {
                            PermitLimit = policyConfig.PermitLimit,
                            Window = parsedWindows[policyName],
                            SegmentsPerWindow = policyConfig.SegmentsPerWindow,
                            AutoReplenishment = policyConfig.AutoReplenishment,
                            QueueLimit = policyConfig.QueueLimit,
                            QueueProcessingOrder = QueueProcessingOrder.OldestFirst
                        });
                }

                // Fallback to well-known defaults
                var fallback = RateLimitPolicyDefaults.GetOrDefault(policyName);
                // Unknown policy names take built-in defaults; their window string is parsed each
                // time a new partition's limiter is created, not once at startup.
                return RateLimitPartition.GetSlidingWindowLimiter(resource, _ =>
                    new SlidingWindowRateLimiterOptions
                    {
                        PermitLimit = fallback.PermitLimit,
                        Window = TimeSpan.Parse(fallback.Window, CultureInfo.InvariantCulture),
                        SegmentsPerWindow = fallback.SegmentsPerWindow,
                        AutoReplenishment = fallback.AutoReplenishment,
                        QueueLimit = fallback.QueueLimit,
                        QueueProcessingOrder = QueueProcessingOrder.OldestFirst
                    });
            }));

        return services;
    }
}
