using IdentitySuite.Abstractions.Enums;
using IdentitySuite.Abstractions.Models.Options;
using Serilog;

namespace IdentitySuite.Abstractions.Interfaces;

/// <summary>
/// Factory responsible for creating certificate providers based on configuration.
/// </summary>
public interface ICertificateProviderFactory
{
    /// <summary>
    /// Creates a certificate provider based on the bootstrap configuration.
    /// </summary>
    /// <param name="config">Bootstrap configuration containing the Vault provider type and settings.</param>
    /// <param name="contentRootPath">Content root path for the sentinel file location.</param>
    /// <param name="encryptionService">Encryption service for secure data handling.</param>
    /// <param name="logger">Logger instance for diagnostic output.</param>
    /// <returns>An <see cref="ICertificateProvider"/> instance based on the configuration.</returns>
    ICertificateProvider CreateProvider(
        BootstrapConfiguration config,
        string contentRootPath,
        IEncryptionService encryptionService,
        ILogger logger);

    /// <summary>
    /// Gets all available provider types that can be configured.
    /// </summary>
    IReadOnlyList<VaultProvider> GetAvailableProviders();
}
