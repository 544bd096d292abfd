/*
 * Maps a rate-limit policy name to a new RateLimitPolicy filled with preset values, for use when
 * no policy is supplied elsewhere. The match is on the name constants in RateLimiterTypes, and any
 * other name, including null, falls to the last arm: 30 permits per five-minute window. Every arm
 * sets QueueLimit to 0 and turns AutoReplenishment on, and each call builds a new object, so a
 * caller can change the result without affecting later calls.
 */
using IdentitySuite.Abstractions.Constants;

namespace IdentitySuite.Abstractions.Models.Options;

public static class RateLimitPolicyDefaults
{
    /// <summary>
    /// Each preset passes the checks in RateLimiting.Validate: positive limits and segments, a
    /// parsable positive window, and a queue limit of zero. For example, OidcClientEndpoints gives
    /// 300 permits over a one-minute window split into six 10-second segments.
    /// </summary>
    public static RateLimitPolicy GetOrDefault(string policyName) =>
        policyName switch
        {
            RateLimiterTypes.OidcCriticalEndpoints => new()
            {
                PermitLimit = 20,               // 20 requests per window
                Window = "00:05:00",            // 5 minutes (AAL2 lock threshold)
                SegmentsPerWindow = 10,         // Finer granularity for security monitoring
                QueueLimit = 0,
                AutoReplenishment = true
            },
            RateLimiterTypes.OidcDefaultEndpoints => new()
            {
                PermitLimit = 60,               // 60 requests per window
                Window = "00:05:00",            // 5 minutes
                SegmentsPerWindow = 10,
                QueueLimit = 0,
                AutoReplenishment = true
            },
            RateLimiterTypes.OidcClientEndpoints => new()
            {
                PermitLimit = 300,              // 300 requests per window
                Window = "00:01:00",            // 1 minute (allows ~5 RPS)
                SegmentsPerWindow = 6,
                QueueLimit = 0,
                AutoReplenishment = true
            },
            RateLimiterTypes.GlobalEndpoints => new()
            {
                PermitLimit = 100,
                Window = "00:05:00",
                SegmentsPerWindow = 10,
                QueueLimit = 0,
                AutoReplenishment = true
            },
            RateLimiterTypes.IdentityEndpoints => new()
            {
                PermitLimit = 10,               // STRICT
                Window = "00:05:00",
                SegmentsPerWindow = 10,
                QueueLimit = 0,
                AutoReplenishment = true
            },

            _ => new()
            {
                PermitLimit = 30,               // Conservative default
                Window = "00:05:00",
                SegmentsPerWindow = 10,
                QueueLimit = 0,
                AutoReplenishment = true
            }
        };
}
