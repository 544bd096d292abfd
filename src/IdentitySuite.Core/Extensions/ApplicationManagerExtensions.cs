/*
 * Reads claims stored as JSON in an OpenIddict application's properties under
 * ApplicationUrn.Claims and returns their values grouped by claim type.
 */
using IdentitySuite.Abstractions.Constants;
using OpenIddict.Abstractions;
using System.Collections.Immutable;
using System.Security.Claims;
using System.Text.Json;

namespace IdentitySuite.Core.Extensions;

public static class ApplicationManagerExtensions
{
    /// <summary>
    /// Case-insensitive matching lets stored JSON bind whether its keys are written "type" or
    /// "Type".
    /// </summary>
    private static readonly JsonSerializerOptions JsonSerializerOptions = new()
    {
        PropertyNameCaseInsensitive = true
    };

    private static async Task<List<Claim>> GetClaimsFromProperties(this IOpenIddictApplicationManager applicationManager, object application)
    {
        var properties = await applicationManager.GetPropertiesAsync(application);
        // A missing property, or JSON that deserializes to null, yields an empty list instead of
        // an error.
        return properties.TryGetValue(ApplicationUrn.Claims, out var jsonElement)
            ? JsonSerializer.Deserialize<List<ClaimProperty>>(jsonElement, JsonSerializerOptions)?.Select(c => new Claim(c.Type, c.Value)).ToList() ?? []
            : [];
    }

    // Claim has no constructor the serializer can use, so each stored claim is read as its type and value.
    private sealed record ClaimProperty(string Type, string Value);

    public static async Task<IDictionary<string, ImmutableArray<string>>> GetClaimValuesDictionary(
        this IOpenIddictApplicationManager applicationManager, object application)
    {
        var claims = await applicationManager.GetClaimsFromProperties(application);
        // Example: role=admin, role=user, dept=it become {role: [admin, user], dept: [it]}.
        return claims
            .GroupBy(c => c.Type)
            .ToDictionary(
                x => x.Key,
                x => x.Select(g => g.Value).ToImmutableArray());
    }
}
