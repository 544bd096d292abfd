using System.Collections.Immutable;


namespace IdentitySuite.Abstractions.Constants;

/// <summary>
/// Represents the predefined provider names. <br />
/// The names should as same as defined in <see cref="IMessageService.ProviderName" /> property
/// </summary>
public static class ProviderNames
{
    /// <summary>
    /// Authenticator (Google/Microsoft) - Time-Based One-Time Password (TOTP).
    /// </summary>
    public const string Authenticator = nameof(Authenticator);

    /// <summary>
    /// Email OTP
    /// </summary>
    public const string Email = nameof(Email);

    /// <summary>
    /// Phone OTP
    /// </summary>
    public const string Phone = nameof(Phone);
}
