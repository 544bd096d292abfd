using System.Security.Cryptography.X509Certificates;

namespace IdentitySuite.Abstractions.Models.Certificate;

/// <summary>
/// Holds loaded certificates and source information for migration.
/// </summary>
public class CertificateMigrationData
{
    /// <summary>
    /// The loaded signing certificate.
    /// </summary>
    public required X509Certificate2 SigningCertificate { get; init; }

    /// <summary>
    /// The loaded encryption certificate.
    /// </summary>
    public required X509Certificate2 EncryptionCertificate { get; init; }

    /// <summary>
    /// Previous signing certificates that have expired but are still within the configured grace period.
    /// Ordered from most recently expired to least recently expired.
    /// </summary>
    public required IReadOnlyList<X509Certificate2> ExpiredSigningCertificates { get; init; }

    /// <summary>
    /// Previous encryption certificates that have expired but are still within the configured grace period.
    /// Ordered from most recently expired to least recently expired.
    /// </summary>
    public required IReadOnlyList<X509Certificate2> ExpiredEncryptionCertificates { get; init; }

    /// <summary>
    /// The password for the certificates (if from database).
    /// </summary>
    public required string CertificatePassword { get; init; }

    /// <summary>
    /// Raw bytes of the signing certificate (for export).
    /// </summary>
    public required byte[] SigningRawBytes { get; init; }

    /// <summary>
    /// Raw bytes of the encryption certificate (for export).
    /// </summary>
    public required byte[] EncryptionRawBytes { get; init; }
}
