/*
 * Rate-limit decisions; Allowed is zero, so it is the default.
 */
namespace IdentitySuite.Abstractions.Interfaces;

public enum RateLimitOutcome
{
    Allowed = 0,
    Whitelisted = 1,
    Denied = 2,
    Blacklisted = 3
}
