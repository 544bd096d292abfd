using IdentitySuite.Abstractions.Constants;
using IdentitySuite.Abstractions.Enums;
using IdentitySuite.Abstractions.Models.Options;
using IdentitySuite.Core.Services;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Serilog;
using ILogger = Serilog.ILogger;

namespace IdentitySuite.Core.Extensions;

/// <summary>
/// Extension methods for configuring IdentitySuite settings in the WebApplicationBuilder.
/// </summary>
public static class IdentitySuiteBuilderExtensions
{
    /// <summary>
    /// Loads the IdentitySuite configuration files and registers the IdentitySuite options for the web application.
    /// </summary>
    /// <param name="builder">The web application builder instance.</param>
    /// <param name="encryptionService">The service used to decrypt encrypted configuration values.</param>
    /// <param name="configSource">The bootstrap configuration specifying the configuration provider and fallback mode.</param>
    /// <param name="options">Configuration action to customize IdentitySuite options.</param>
    /// <param name="logger">The logger used during bootstrap.</param>
    /// <returns>The configured <see cref="IdentitySuiteOptions"/> instance.</returns>
    /// <exception cref="NotSupportedException">Thrown when the specified <see cref="VaultProvider"/> is not yet supported.</exception>
    /// <remarks>
    /// Loads configuration from the appsettings files and the environment-specific IdentitySuite and security header settings files.
    /// Only <see cref="VaultProvider.FileSystem"/> is currently supported.
    /// </remarks>
    public static IdentitySuiteOptions BuildIdentitySuiteConfiguration(this WebApplicationBuilder builder,
        EncryptionService encryptionService,
        BootstrapConfiguration configSource,
        Action<IdentitySuiteOptions> options,
        ILogger logger)
    {
        IWebHostEnvironment environment = builder.Environment;
        string identitySuitePath = Path.Combine(environment.ContentRootPath, ApplicationBase.DefaultFolder);
        string appSettings = $"appsettings.{environment.EnvironmentName}.json";

        builder.Configuration
            .SetBasePath(environment.ContentRootPath)
            .AddJsonFile("appsettings.json", optional: false, reloadOnChange: false)
            .AddJsonFile(appSettings, optional: true, reloadOnChange: false);

        logger.Debug("Configuration source: Provider={Provider}, FallbackMode={FallbackMode}",
            configSource.Provider, configSource.FallbackMode);

        if (configSource.Provider != VaultProvider.FileSystem)
        {
            logger.Fatal("Vault provider {Provider} is configured but external vault providers are not yet supported in this version of IdentitySuite.", configSource.Provider);

            throw new NotSupportedException(
                $"Vault provider {configSource.Provider} is not yet supported in this version of IdentitySuite. " +
                "Use FileSystem (the default) instead.");
        }

        string identitySuiteSettings = Path.Combine(identitySuitePath, $"identitySuiteSettings.{environment.EnvironmentName}.json");
        string securityHeaderSettings = Path.Combine(identitySuitePath, $"securityHeaderSettings.{environment.EnvironmentName}.json");

        builder.Configuration
            .AddJsonFile(identitySuiteSettings, optional: false, reloadOnChange: true)
            .AddJsonFile(securityHeaderSettings, optional: false, reloadOnChange: true);

        IdentitySuiteOptions identitySuiteOptions = new();
        builder.Configuration
            .GetSection(nameof(IdentitySuiteOptions))
            .DecryptSection(encryptionService)
            .Bind(identitySuiteOptions);

        options(identitySuiteOptions);

        builder.Services.Configure<IdentitySuiteOptions>(config =>
        {
            builder.Configuration
                .GetSection(nameof(IdentitySuiteOptions))
                .DecryptSection(encryptionService)
                .Bind(config);

            options(config);
        });

        builder.Services.Configure<SecurityHeader>
            (builder.Configuration.GetSection("SecurityHeader"));


        return identitySuiteOptions;
    }
}
