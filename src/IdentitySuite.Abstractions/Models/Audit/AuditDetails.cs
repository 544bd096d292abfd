using System.Text.Json;
using System.Text.Json.Serialization;
using IdentitySuite.Abstractions.Interfaces;

namespace IdentitySuite.Abstractions.Models.Audit;

/// <summary>
/// Free-form audit payload: each named value becomes a top-level JSON property, beside the claims.
/// </summary>
public sealed class AuditDetails : IAuditDetails
{
    public AuditDetails()
    {
    }

    public AuditDetails(Dictionary<string, string> values)
        : this(values.Select(pair => (pair.Key, pair.Value)))
    {
    }

    public AuditDetails(IEnumerable<(string Name, string Value)> values)
    {
        foreach (var (name, value) in values)
        {
            Values[name] = JsonSerializer.SerializeToElement(value);
        }
    }

    public List<ClaimDetail>? Claims { get; set; }

    [JsonExtensionData]
    public Dictionary<string, JsonElement> Values { get; set; } = [];
}

public sealed class ClaimDetail
{
    public string ClaimType { get; set; } = "";
    public string ClaimValue { get; set; } = "";
}
