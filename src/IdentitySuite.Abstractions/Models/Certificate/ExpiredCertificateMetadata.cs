using System.Security.Cryptography.X509Certificates;
using IdentitySuite.Abstractions.Enums;

namespace IdentitySuite.Abstractions.Models.Certificate;

/// <summary>
/// Metadata about an expired certificate that is still within the grace period.
/// </summary>
public class ExpiredCertificateMetadata : CertificateMetadata
{
    /// <summary>
    /// Gets when the certificate was rotated out and archived.
    /// </summary>
    public required DateTimeOffset RotatedAt { get; init; }

    /// <summary>
    /// Gets when the grace period ends and the certificate may be purged.
    /// </summary>
    public required DateTimeOffset GracePeriodEnd { get; init; }

    /// <summary>
    /// Gets the reason why this certificate was rotated.
    /// </summary>
    public required RotationReason RotationReason { get; init; }

    /// <summary>
    /// Gets the remaining grace period before the certificate may be purged.
    /// </summary>
    public TimeSpan RemainingGracePeriod => GracePeriodEnd - DateTimeOffset.UtcNow;

    /// <summary>
    /// Gets whether the grace period has expired and the certificate is eligible for purging.
    /// </summary>
    public bool IsGracePeriodExpired => DateTimeOffset.UtcNow > GracePeriodEnd;
}
