namespace IdentitySuite.Abstractions.Enums;

/// <summary>
/// Email provider types.
/// </summary>
public enum EmailProviderType
{
    /// <summary>
    /// SMTP mail provider.
    /// </summary>
    Smtp = 0,

    /// <summary>
    /// SendGrid API mail provider.
    /// </summary>
    Sendgrid = 1
}
