using IdentitySuite.Abstractions.Enums;
using IdentitySuite.Abstractions.Models.Certificate;

namespace IdentitySuite.Abstractions.Interfaces;

/// <summary>
/// Service for migrating between certificate providers.
/// </summary>
public interface IMigrationService
{
    /// <summary>
    /// Gets the provider type this service supports.
    /// </summary>
    VaultProvider ProviderType { get; }

    /// <summary>
    /// Validates that the new provider is properly configured and accessible.
    /// </summary>
    /// <param name="providerConfig">Provider-specific configuration object.</param>
    /// <param name="cancellationToken">Cancellation token.</param>
    /// <returns>Validation result indicating if the provider is ready.</returns>
    Task<MigrationValidationResult> ValidateConnectionAsync(object providerConfig, CancellationToken cancellationToken = default);

    /// <summary>
    /// Migrates certificates from the current provider to a new provider.
    /// </summary>
    /// <param name="providerConfig">Provider-specific configuration object.</param>
    /// <param name="fallbackMode">Fallback mode if migration fails.</param>
    /// <param name="cancellationToken">Cancellation token.</param>
    /// <returns>Migration result with details.</returns>
    Task<MigrationResult> MigrateAsync(object providerConfig, FallbackMode fallbackMode, CancellationToken cancellationToken = default);

    /// <summary>
    /// Checks if this service can handle the specified provider.
    /// </summary>
    /// <param name="provider">The provider type to check.</param>
    /// <returns>True if this service can handle the provider.</returns>
    bool CanHandle(VaultProvider provider);
}
