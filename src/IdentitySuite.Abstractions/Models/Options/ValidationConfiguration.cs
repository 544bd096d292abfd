namespace IdentitySuite.Abstractions.Models.Options;

/// <summary>
/// Configuration for behavioral validation flags.
/// NOTE: These are not security perimeters - real protection relies on CSRF tokens,
/// rate limiting, progressive delays, and anti-automation middleware.
/// These flags can be used for input sanitization, data integrity checks, and
/// defense-in-depth scenarios.
/// </summary>
public class ValidationConfiguration
{
    /// <summary>
    /// Enable validation of Authorization entries
    /// </summary>
    public bool EnableAuthorizationEntryValidation { get; set; } = false;

    /// <summary>
    /// Enable validation of Token entries
    /// </summary>
    public bool EnableTokenEntryValidation { get; set; } = false;
}
