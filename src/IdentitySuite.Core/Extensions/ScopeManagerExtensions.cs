/*
 * Reads a scope's claim list from a custom JSON property, and checks that every scope named in an
 * OpenIddict request is registered.
 */
using System.Text.Json;
using OpenIddict.Abstractions;

namespace IdentitySuite.Core.Extensions;

public static class ScopeManagerExtensions
{
    public static async Task<List<string>> GetClaimsFromProperties(this IOpenIddictScopeManager scopeManager,
        object scope)
    {
        var properties = await scopeManager.GetPropertiesAsync(scope);

        if (!properties.TryGetValue("urn:net:identitysuite:scope:property:claims", out var element))
            return [];

        // A missing property and a JSON null both yield an empty list.
        return element.Deserialize<List<string>>() ?? [];
    }
    
    public static async Task<bool> ScopesExist(this IOpenIddictScopeManager scopeManager, OpenIddictRequest request)
    {
        var scopes = request.GetScopes().ToList();
        foreach (var scope in scopes)
        {
            // Stops at the first unknown name; a request with no scopes returns true.
            if (await scopeManager.FindByNameAsync(scope) == null)
                return false;
        }

        return true;
    }
}
