/*
 * Builtin or Custom certificate mode; Builtin is the zero default.
 */
namespace IdentitySuite.Abstractions.Enums;

public enum CertificateMode
{
    Builtin,
    Custom
}
