/*
 * Holds the signing and encryption certificates plus arrays of validation and decryption
 * certificates, each settable only during initialization.
 */
using System.Security.Cryptography.X509Certificates;

namespace IdentitySuite.Abstractions.Interfaces;

public interface ICertificatesStore
{
    X509Certificate2 SigningCertificate { get; init; }
    X509Certificate2 EncryptionCertificate { get; init; }
    X509Certificate2[] ValidationCertificates { get; init; }
    X509Certificate2[] DecryptionCertificates { get; init; }
}
