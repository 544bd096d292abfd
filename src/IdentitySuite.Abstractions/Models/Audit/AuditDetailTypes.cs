using System.Text.Json;
using System.Text.Json.Serialization;
using IdentitySuite.Abstractions.Interfaces;

namespace IdentitySuite.Abstractions.Models.Audit;

/// <summary>Claims added to or removed from a user.</summary>
public sealed class ClaimsAuditDetails : IAuditDetails
{
    public List<ClaimDetail> Claims { get; set; } = [];
}

/// <summary>A role (or a comma-separated list of roles) assigned to or removed from a user.</summary>
public sealed class RolesAuditDetails : IAuditDetails
{
    public string? Role { get; set; }
    public string? Roles { get; set; }
}

/// <summary>The values written with a user update, by name.</summary>
public sealed class UserUpdatedAuditDetails : IAuditDetails
{
    [JsonExtensionData]
    public Dictionary<string, JsonElement> Values { get; set; } = [];
}

/// <summary>A user's e-mail change.</summary>
public sealed class EmailChangedAuditDetails : IAuditDetails
{
    public string? OldEmail { get; set; }
    public string? NewEmail { get; set; }
}

public sealed class ApiScopeAuditDetails : IAuditDetails
{
    public string? Name { get; set; }
    public string? DisplayName { get; set; }
    public List<string> Resources { get; set; } = [];
}

public sealed class TokensRevokedAuditDetails : IAuditDetails
{
    public long RevokedCount { get; set; }
    public string? ClientId { get; set; }
}

public sealed class LockoutAuditDetails : IAuditDetails;

public sealed class RoleClaimAuditDetails : IAuditDetails;

public sealed class ClientAuditDetails : IAuditDetails;

public sealed class ApiResourceAuditDetails : IAuditDetails;
