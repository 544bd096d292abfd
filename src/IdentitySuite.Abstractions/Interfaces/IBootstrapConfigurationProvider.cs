/*
 * Creates a default bootstrap configuration, reads the current one, and replaces it with a new
 * one.
 */
using IdentitySuite.Abstractions.Models.Options;

namespace IdentitySuite.Abstractions.Interfaces;

public interface IBootstrapConfigurationProvider
{
    BootstrapConfiguration CreateDefaultBootstrapConfiguration();
    BootstrapConfiguration GetBootstrapConfiguration();
    void UpdateBootstrapConfiguration(BootstrapConfiguration newConfig);
}
