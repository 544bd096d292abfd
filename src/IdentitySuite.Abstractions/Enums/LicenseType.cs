/*
 * License tiers numbered 0 to 2; Free is the default.
 */
namespace IdentitySuite.Abstractions.Enums;

public enum LicenseType
{
    Free = 0,
    Standard = 1,
    Enterprise = 2
}
