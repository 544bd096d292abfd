using System.Security.Cryptography.X509Certificates;
using IdentitySuite.Abstractions.Interfaces;

namespace IdentitySuite.Abstractions.Models.Certificate;

/// <summary>
/// The certificates in use: the ones that sign and encrypt now, and every one still accepted to validate and decrypt.
/// </summary>
public sealed class CertificatesStore : ICertificatesStore
{
    public required X509Certificate2 SigningCertificate { get; init; }
    public required X509Certificate2 EncryptionCertificate { get; init; }
    public required X509Certificate2[] ValidationCertificates { get; init; }
    public required X509Certificate2[] DecryptionCertificates { get; init; }
}
