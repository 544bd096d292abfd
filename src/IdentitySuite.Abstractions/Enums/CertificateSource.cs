/*
 * Certificate sources: the file system or a certificate store.
 */
namespace IdentitySuite.Abstractions.Enums;

public enum CertificateSource
{
    FileSystem,
    CertificateStore
}
