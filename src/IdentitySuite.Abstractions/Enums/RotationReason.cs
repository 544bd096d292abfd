/*
 * Reasons given for a rotation; Automatic is the zero default.
 */
namespace IdentitySuite.Abstractions.Enums;

public enum RotationReason
{
    Automatic,
    Manual,
    Forced,
    Expiring,
    Migration
}
