using IdentitySuite.Abstractions.Enums;

namespace IdentitySuite.Abstractions.Models;

/// <summary>
/// Represents the validation data after a license key has been verified.
/// </summary>
/// <param name="LicenseType">The type of license.</param>
/// <param name="Expire">When the license expires.</param>
/// <param name="SoftExpire">When the license becomes a soft-expire (warning state).</param>
/// <param name="MaxClients">Maximum number of OAuth clients allowed.</param>
/// <param name="MaxUsers">Maximum number of users allowed.</param>
/// <param name="ActiveClients">Current number of active OAuth clients (count only).</param>
/// <param name="ActiveUsers">Current number of active users (count only).</param>
public sealed record ValidationInfo(
    LicenseType LicenseType,
    DateTime? Expire,
    DateTime? SoftExpire = null,
    int? MaxClients = null,
    int? MaxUsers = null,
    int? ActiveClients = null,
    int? ActiveUsers = null
);
