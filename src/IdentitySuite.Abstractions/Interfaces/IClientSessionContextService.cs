using IdentitySuite.Abstractions.Data.Entities;
using IdentitySuite.Abstractions.Models;
using Microsoft.AspNetCore.Http;

namespace IdentitySuite.Abstractions.Interfaces;

/// <summary>
/// Loads and caches the current OIDC client session data once per request
/// to avoid repeated session storage reads and appearance cache lookups.
/// </summary>
public interface IClientSessionContextService
{
    ClientSessionData Session { get; }
    string Theme { get; }
    string CssPath { get; }
    ClientAppearance? Appearance { get; }

    Task EnsureLoadedAsync(HttpContext httpContext, string clientId);
    Task RefreshAsync(HttpContext httpContext, string clientId);
}
