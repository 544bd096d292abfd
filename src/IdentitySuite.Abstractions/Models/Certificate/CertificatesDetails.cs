using IdentitySuite.Abstractions.Enums;

namespace IdentitySuite.Abstractions.Models.Certificate;

/// <summary>
/// Detailed certificate information for display in the UI.
/// </summary>
public class CertificatesDetails
{
    /// <summary>
    /// The current configuration mode.
    /// </summary>
    public required CertificateMode Mode { get; init; }

    /// <summary>
    /// Metadata for the signing certificate.
    /// </summary>
    public required CertificateMetadata Signing { get; init; }

    /// <summary>
    /// Metadata for the encryption certificate.
    /// </summary>
    public required CertificateMetadata Encryption { get; init; }

    /// <summary>
    /// Previous certificates that are still within the grace period and accepted by OpenIddict for signature verification.
    /// Ordered from most recently expired to least recently expired.
    /// </summary>
    public IReadOnlyList<ExpiredCertificateMetadata> ExpiredCertificates { get; init; } = [];

    /// <summary>
    /// Gets the number of previously rotated certificates that are still within the configured grace period.
    /// </summary>
    public int ActiveExpiredCount => ExpiredCertificates.Count(e => !e.IsGracePeriodExpired);

    /// <summary>
    /// Gets whether any certificate is expiring soon (within 30 days).
    /// </summary>
    public bool HasExpiringCertificates =>
        Signing.IsExpiringSoon || Encryption.IsExpiringSoon;

    /// <summary>
    /// Gets whether any certificate has already expired.
    /// </summary>
    public bool HasExpiredCertificates =>
        Signing.Status == CertificateStatus.Expired ||
        Encryption.Status == CertificateStatus.Expired;
}
