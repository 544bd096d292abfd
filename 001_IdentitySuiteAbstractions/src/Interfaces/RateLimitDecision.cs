namespace IdentitySuite.Abstractions.Interfaces;

public readonly record struct RateLimitDecision(RateLimitOutcome Outcome, string? RetryAfterSeconds);
