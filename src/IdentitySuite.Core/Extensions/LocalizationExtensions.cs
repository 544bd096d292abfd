using Microsoft.AspNetCore.Builder;
using Microsoft.Extensions.DependencyInjection;

namespace IdentitySuite.Core.Extensions;

/// <summary>
/// Extension methods for configuring localization middleware in IdentitySuite applications.
/// </summary>
public static class LocalizationExtensions
{
    /// <summary>
    /// Configures the application to use request localization based on the configured options.
    /// </summary>
    /// <param name="app">The web application to configure.</param>
    /// <returns>The configured web application instance.</returns>
    public static WebApplication UseLocalization(this WebApplication app)
    {

        var localizationOptions = app.Services
            .GetRequiredService<Microsoft.Extensions.Options.IOptions<RequestLocalizationOptions>>().Value;

        app.UseRequestLocalization(localizationOptions);

        return app;
    }
}
