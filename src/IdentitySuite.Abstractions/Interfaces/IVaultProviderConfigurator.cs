using IdentitySuite.Abstractions.Enums;
using IdentitySuite.Abstractions.Models.Options;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.Logging;

namespace IdentitySuite.Abstractions.Interfaces;

/// <summary>
/// Interface for configuring Vault providers in the configuration builder.
/// </summary>
public interface IVaultProviderConfigurator
{
    /// <summary>
    /// Gets the provider type this configurator handles.
    /// </summary>
    VaultProvider ProviderType { get; }

    /// <summary>
    /// Adds the vault configuration source to the configuration builder.
    /// </summary>
    /// <param name="builder">The configuration builder.</param>
    /// <param name="config">The bootstrap configuration with vault settings.</param>
    /// <param name="logger">Logger for diagnostic output.</param>
    void AddVaultConfiguration(
        IConfigurationBuilder builder,
        BootstrapConfiguration config,
        ILogger logger);

    /// <summary>
    /// Checks if this configurator can handle the specified provider.
    /// </summary>
    /// <param name="config">The bootstrap configuration to check.</param>
    /// <returns>True if this configurator can handle the provider for the given config.</returns>
    bool CanHandle(BootstrapConfiguration config);
}
