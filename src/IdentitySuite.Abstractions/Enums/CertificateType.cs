/*
 * Separates signing certificates from encryption certificates; Signing is zero.
 */
namespace IdentitySuite.Abstractions.Enums;

public enum CertificateType
{
    Signing,
    Encryption
}
