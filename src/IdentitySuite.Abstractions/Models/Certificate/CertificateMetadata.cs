using System.Security.Cryptography.X509Certificates;
using IdentitySuite.Abstractions.Enums;

namespace IdentitySuite.Abstractions.Models.Certificate;

/// <summary>
/// Metadata about a security certificate used for signing or encryption.
/// </summary>
public class CertificateMetadata
{
    public required string Thumbprint { get; init; }
    public required string Subject { get; init; }
    public required string Issuer { get; init; }
    public required DateTimeOffset NotBefore { get; init; }
    public required DateTimeOffset NotAfter { get; init; }
    public required CertificateType Type { get; init; }
    public required CertificateSource Source { get; init; }
    public string? Location { get; init; }
    public int KeySize { get; init; }
    public string Algorithm { get; init; } = "RSA";

    /// <summary>
    /// Gets the current status of the certificate based on its validity period.
    /// </summary>
    public CertificateStatus Status => CalculateStatus();

    /// <summary>
    /// Gets the remaining validity period of the certificate.
    /// </summary>
    public TimeSpan RemainingValidity => NotAfter - DateTimeOffset.UtcNow;

    /// <summary>
    /// Gets whether the certificate is expiring within 30 days.
    /// </summary>
    public bool IsExpiringSoon => RemainingValidity < TimeSpan.FromDays(30);

    private CertificateStatus CalculateStatus()
    {
        var now = DateTimeOffset.UtcNow;

        if (now < NotBefore)
        {
            return CertificateStatus.NotYetValid;
        }
        if (now > NotAfter)
        {
            return CertificateStatus.Expired;
        }
        
        var remaining = NotAfter - now;
        if (remaining < TimeSpan.FromDays(7))
        {
            return CertificateStatus.ExpiringCritical;
        }
        if (remaining < TimeSpan.FromDays(30))
        {
            return CertificateStatus.ExpiringWarning;
        }

        return CertificateStatus.Valid;
    }
}
