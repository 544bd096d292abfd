/*
 * Checks rate limiting registered through AddServerRateLimiting: outcomes per policy and partition
 * key, IP allow and block lists, defaults for policies with no configuration, validation at
 * registration, and the metrics store's recording, capacity, queries and cleanup. Build places the
 * same config in IdentitySuiteOptions and in the registration, and tests then resolve
 * IRateLimitEnforcer, IRateLimitMetrics or PartitionedRateLimiter<string>. Each test builds its
 * own provider, so limiter counters and metrics never carry over between tests.
 */
using System.Threading.RateLimiting;
using IdentitySuite.Abstractions.Interfaces;
using IdentitySuite.Abstractions.Models.Metrics;
using IdentitySuite.Abstractions.Models.Options;
using IdentitySuite.Core.Extensions;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.DependencyInjection;

namespace IdentitySuite.Tests;

// Rate limiting through AddServerRateLimiting
public class RateLimitingTests
{
    /// <summary>
    /// One config object goes into both the options and the registration, so both see identical
    /// policies and IP lists.
    /// </summary>
    private static IServiceProvider Build(RateLimiting config)
    {
        var services = new ServiceCollection().AddLogging();
        services.Configure<IdentitySuiteOptions>(o => o.RateLimiting = config);
        services.AddServerRateLimiting(config);
        return services.BuildServiceProvider();
    }

    /// <summary>
    /// A single "login" policy with the given permits per one-minute window and one segment, plus
    /// one whitelisted and one blacklisted IP.
    /// </summary>
    private static RateLimiting Config(int permits = 2) => new()
    {
        Policies = { ["login"] = new RateLimitPolicy { PermitLimit = permits, Window = "00:01:00", SegmentsPerWindow = 1 } },
        WhitelistedIPs = ["10.0.0.1"],
        BlacklistedIPs = ["10.0.0.66"]
    };

    /// <summary>
    /// Every call hits "/connect/token" with a fixed agent. The predicate decides per request
    /// whether it is recorded in metrics, and _ =&gt; true records all of them.
    /// </summary>
    private static Task<RateLimitDecision> Enforce(IServiceProvider provider, string policy, string ip, string key = "client")
        => provider.GetRequiredService<IRateLimitEnforcer>().EnforceAsync(policy, key, ip, "/connect/token", "agent", _ => true, CancellationToken.None);

    [Fact]
    public async Task Policy_allows_its_permits_then_denies_and_the_metrics_count_them()
    {
        var provider = Build(Config());
        Assert.Equal(RateLimitOutcome.Allowed, (await Enforce(provider, "login", "1.1.1.1")).Outcome);
        Assert.Equal(RateLimitOutcome.Allowed, (await Enforce(provider, "login", "1.1.1.1")).Outcome);
        // The third request in the window exceeds PermitLimit 2 and is denied with 429 and
        // "rate_limit_exceeded". A different key gets its own partition and is allowed.
        var denied = await Enforce(provider, "login", "1.1.1.1");
        Assert.Equal((RateLimitOutcome.Denied, 429, "rate_limit_exceeded"), (denied.Outcome, denied.StatusCode, denied.ErrorCode));
        Assert.NotNull(denied.ErrorMessage);
        Assert.Equal(RateLimitOutcome.Allowed, (await Enforce(provider, "login", "1.1.1.1", "another-client")).Outcome);

        // Four requests were recorded and one was denied: 1/4 gives a denial rate of 25.0. Unique
        // clients is 1 although two keys were used, so clients are not counted by partition key.
        var summary = await provider.GetRequiredService<IRateLimitMetrics>().GetSummaryAsync(TimeSpan.FromHours(1));
        Assert.Equal((4, 1), (summary.PolicyStats["login"].TotalRequests, summary.PolicyStats["login"].DeniedRequests));
        Assert.Equal(25.0, summary.OverallDenialRate);
        Assert.Equal(1, summary.TotalUniqueClients);
        Assert.Equal(4, summary.EndpointPopularity["/connect/token"]);
        Assert.Equal(4, summary.HourlyTimeSeries.Sum(p => p.AllowedCount + p.DeniedCount));
    }

    [Fact]
    public async Task Listed_ips_bypass_the_limiter_and_unknown_policies_take_the_defaults()
    {
        var provider = Build(Config(permits: 1));
        // A blacklisted IP is refused with 403 before limiting. A whitelisted IP passes three
        // times despite PermitLimit 1, and any other IP still gets its single permit.
        var blocked = await Enforce(provider, "login", "10.0.0.66");
        Assert.Equal((RateLimitOutcome.Blacklisted, 403), (blocked.Outcome, blocked.StatusCode));
        for (var i = 0; i < 3; i++)
        {
            Assert.Equal(RateLimitOutcome.Whitelisted, (await Enforce(provider, "login", "10.0.0.1")).Outcome);
        }
        Assert.Equal(RateLimitOutcome.Allowed, (await Enforce(provider, "login", "2.2.2.2")).Outcome);

        // "identity-endpoints" is not configured: its built-in default allows 10 requests per window.
        var limiter = provider.GetRequiredService<PartitionedRateLimiter<string>>();
        // Limiter partitions are named "policy:key". All default permits succeed and the next
        // attempt fails.
        for (var i = 0; i < RateLimitPolicyDefaults.GetOrDefault("identity-endpoints").PermitLimit; i++)
        {
            Assert.True(limiter.AttemptAcquire("identity-endpoints:x").IsAcquired);
        }
        Assert.False(limiter.AttemptAcquire("identity-endpoints:x").IsAcquired);
        // Any other unconfigured policy name falls back to a default of 30 permits.
        Assert.Equal(30, RateLimitPolicyDefaults.GetOrDefault("anything-else").PermitLimit);
    }

    [Fact]
    public async Task Only_the_chosen_requests_are_recorded_with_the_user_agent_trimmed()
    {
        // With PermitLimit 1 and the predicate denied => denied, the first allowed call is not
        // recorded but both denied calls are, which gives 2 total and 2 denied.
        var provider = Build(Config(permits: 1));
        var enforcer = provider.GetRequiredService<IRateLimitEnforcer>();
        var agent = new string('a', 600);
        for (var i = 0; i < 3; i++)
        {
            await enforcer.EnforceAsync("login", "k", "3.3.3.3", "/e", agent, denied => denied, CancellationToken.None);
        }

        var client = Assert.Single(await provider.GetRequiredService<IRateLimitMetrics>().GetTopClientsAsync(5, TimeSpan.FromHours(1)));
        Assert.Equal((2, 2), (client.TotalRequests, client.DeniedRequests));
        // The user agent is cut to 512 characters, UTF-8 encoded and hashed with SHA-256, and the
        // uppercase hex is cut to 16 characters.
        Assert.Equal(Convert.ToHexString(System.Security.Cryptography.SHA256.HashData(System.Text.Encoding.UTF8.GetBytes(agent[..512])))[..16], client.UserAgentHash);
    }

    [Fact]
    public void Invalid_policy_is_refused_at_registration()
        => Assert.Throws<InvalidOperationException>(() => new ServiceCollection().AddServerRateLimiting(Config(permits: 0)));

    [Fact]
    public async Task Metrics_refuse_writes_at_capacity_and_flag_suspicious_clients()
    {
        var config = Config();
        // With capacity 15, the calls below store one entry from three hours ago, 13 entries for
        // one client (3 allowed, 10 denied) and one entry for policy q. That fills the store, so
        // the next entry is refused.
        config.Metrics.MaxEntries = 15;
        var metrics = Build(config).GetRequiredService<IRateLimitMetrics>();
        var now = DateTime.UtcNow;
        await metrics.RecordRequestAsync(new RateLimitMetricEntry { Timestamp = now.AddHours(-3), Policy = "p", ClientIp = "9.9.9.9", Allowed = true });
        for (var i = 0; i < 13; i++)
        {
            await metrics.RecordRequestAsync(new RateLimitMetricEntry { Timestamp = now, Policy = "p", ClientIp = "6.6.6.6", Endpoint = "/e", Allowed = i < 3 });
        }
        await metrics.RecordRequestAsync(new RateLimitMetricEntry { Timestamp = now, Policy = "q", ClientIp = "7.7.7.7", Allowed = true });
        var refused = new RateLimitMetricEntry { Timestamp = now, Policy = "p", ClientIp = "5.5.5.5", Allowed = true };
        await metrics.RecordRequestAsync(refused);

        Assert.DoesNotContain(await metrics.GetTopClientsAsync(5, TimeSpan.FromHours(1)), c => c.ClientIp == "5.5.5.5");
        // Four one-hour buckets give two points: one for the entry three hours back and one for
        // the current hour.
        Assert.Equal(2, (await metrics.GetTimeSeriesAsync(TimeSpan.FromHours(4), TimeSpan.FromHours(1))).Count);
        // Only the client with 10 denials out of 13 requests is flagged. The single allowed
        // request on q is not.
        var suspicious = Assert.Single(await metrics.GetSuspiciousClientsAsync(TimeSpan.FromHours(1)));
        Assert.Equal(("6.6.6.6", 13, 10), (suspicious.ClientIp, suspicious.TotalRequests, suspicious.DeniedRequests));
        // An unknown policy gives null rather than empty stats.
        Assert.Null(await metrics.GetPolicyStatsAsync("none", TimeSpan.FromHours(1)));
        Assert.Equal(1, (await metrics.GetPolicyStatsAsync("q", TimeSpan.FromHours(1)))!.TotalRequests);
        var realTime = await metrics.GetRealTimeStatsAsync();
        // 14 entries fall within the last minute, all but the three-hour-old one, out of 15
        // stored.
        Assert.Equal((14, 15), ((int)realTime["requestsLastMinute"], (int)realTime["totalEntries"]));

        // Cleanup with one-hour retention drops the old entry. That leaves one series point and
        // frees a slot, so recording the refused entry again now succeeds.
        await metrics.CleanupOldDataAsync(TimeSpan.FromHours(1));
        Assert.Single(await metrics.GetTimeSeriesAsync(TimeSpan.FromHours(4), TimeSpan.FromHours(1)));
        await metrics.RecordRequestAsync(refused);
        Assert.Contains(await metrics.GetTopClientsAsync(5, TimeSpan.FromHours(1)), c => c.ClientIp == "5.5.5.5");
    }

    [Fact]
    public void Client_ip_is_the_connection_remote_address()
    {
        var context = new DefaultHttpContext();
        context.Connection.RemoteIpAddress = System.Net.IPAddress.Parse("192.0.2.4");
        // The client IP is the connection's remote address, returned as a string.
        Assert.Equal("192.0.2.4", Build(Config()).GetRequiredService<IRateLimitEnforcer>().GetClientIpAddress(context));
    }
}
