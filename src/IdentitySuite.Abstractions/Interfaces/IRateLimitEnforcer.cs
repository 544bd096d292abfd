using Microsoft.AspNetCore.Http;

namespace IdentitySuite.Abstractions.Interfaces;

/// <summary>
/// Applies rate-limit policies to incoming requests.
/// </summary>
public interface IRateLimitEnforcer
{
    string GetClientIpAddress(HttpContext httpContext);

    Task<RateLimitDecision> EnforceAsync(
        string policyName,
        string partitionKey,
        string clientIp,
        string endpoint,
        string userAgent,
        Func<bool, bool> shouldRecordMetrics,
        CancellationToken cancellationToken);
}

/// <summary>
/// Structural result of a rate-limit check, consumed by the middleware to answer HTTP.
/// </summary>
/// <param name="Outcome">Engine decision.</param>
/// <param name="StatusCode">Status to answer, already honoring DryRun.</param>
/// <param name="ErrorCode">Error code for the JSON payload; <see langword="null"/> in non-enforcement decisions.</param>
/// <param name="RetryAfterSeconds">Retry-After slot; nullable until <c>FixedWindowLimiter</c> publishes <c>MetadataName.RetryAfter</c>.</param>
/// <param name="ErrorMessage">Human message for the payload; <see langword="null"/> in non-enforcement decisions.</param>
public readonly record struct RateLimitDecision(
    RateLimitOutcome Outcome,
    int StatusCode,
    string? ErrorCode,
    int? RetryAfterSeconds,
    string? ErrorMessage);
