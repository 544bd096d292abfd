/*
 * Certificate states, from valid through two expiry levels to expired.
 */
namespace IdentitySuite.Abstractions.Enums;

public enum CertificateStatus
{
    Valid,
    ExpiringWarning,
    ExpiringCritical,
    Expired,
    NotYetValid
}
