/*
 * Certificate encodings; explicit values keep each number fixed if members are reordered.
 */
namespace IdentitySuite.Abstractions.Enums;

public enum CertificateFormat
{
    Pfx = 0,
    Pem = 1,
    Der = 2
}
