using IdentitySuite.Abstractions.Enums;
using IdentitySuite.Abstractions.Models.Options;

namespace IdentitySuite.Abstractions.Interfaces;

/// <summary>
/// Interface for reading configuration from different storage providers.
/// </summary>
public interface IConfigurationReader
{
    /// <summary>
    /// Gets the vault provider type this configurator handles.
    /// </summary>
    VaultProvider ProviderType { get; }

    /// <summary>
    /// Checks if this configurator can handle the specified provider.
    /// </summary>
    bool CanHandle(VaultProvider provider);

    /// <summary>
    /// Reads IdentitySuite options from the provider.
    /// </summary>
    Task<IdentitySuiteOptions?> ReadIdentitySuiteOptionsAsync(CancellationToken cancellationToken = default);

    /// <summary>
    /// Reads security headers from the provider.
    /// </summary>
    Task<SecurityHeader?> ReadSecurityHeaderAsync(CancellationToken cancellationToken = default);

    /// <summary>
    /// Writes IdentitySuite options to the provider.
    /// </summary>
    Task WriteIdentitySuiteOptionsAsync(IdentitySuiteOptions options, CancellationToken cancellationToken = default);

    /// <summary>
    /// Writes security headers to the provider.
    /// </summary>
    Task WriteSecurityHeaderAsync(SecurityHeader securityHeader, CancellationToken cancellationToken = default);
}
