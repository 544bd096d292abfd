using IdentitySuite.Abstractions.Data.Entities;

namespace IdentitySuite.Abstractions.Interfaces;

/// <summary>
/// Service for managing ThemeBuilder appearance settings per OIDC client.
/// Provides CRUD operations with in-memory caching for O(1) lookups.
/// </summary>
public interface IClientAppearanceService
{
    /// <summary>
    /// Gets the appearance settings for a client, returning defaults if none exist.
    /// </summary>
    Task<ClientAppearance> GetAsync(string clientId, CancellationToken cancellationToken = default);

    /// <summary>
    /// Gets the appearance settings for a client from cache (hot path for rendering).
    /// Returns null if not cached - caller should use GetAsync as fallback.
    /// </summary>
    Task<ClientAppearance?> GetCachedAsync(string clientId, CancellationToken cancellationToken = default);

    /// <summary>
    /// Saves appearance settings for a client.
    /// Creates new record if none exists, updates otherwise.
    /// </summary>
    Task SaveAsync(ClientAppearance appearance, CancellationToken cancellationToken = default);

    /// <summary>
    /// Deletes appearance settings for a client.
    /// Falls back to default rendering if called.
    /// </summary>
    Task DeleteAsync(string clientId, CancellationToken cancellationToken = default);
}
