using IdentitySuite.Abstractions.Models.Options;
using Microsoft.AspNetCore.Builder;
using Microsoft.Extensions.DependencyInjection;

namespace IdentitySuite.Core.Extensions;

/// <summary>
/// Extension methods for configuring CORS policies and middleware in IdentitySuite applications.
/// </summary>
public static class CorsExtensions
{
    private const string PolicyName = "CorsPolicy";

    /// <summary>
    /// Adds and configures a CORS policy for the service collection.
    /// </summary>
    /// <param name="services">The service collection.</param>
    /// <param name="corsOptions">The CORS configuration options.</param>
    /// <returns>The service collection for chaining.</returns>
    /// <remarks>
    /// The policy is built from the <paramref name="corsOptions"/> and registered under a predefined
    /// policy name. Call <see cref="UseCors"/> to activate it in the request pipeline.
    /// </remarks>
    public static IServiceCollection AddCorsPolicy(this IServiceCollection services, Cors corsOptions)
    {
        services.AddCors(options =>
            options.AddPolicy(PolicyName, policy =>
            {
                if (corsOptions.AllowedOrigins?.Count > 0)
                {
                    policy.WithOrigins(corsOptions.AllowedOrigins.ToArray());
                }
                else
                {
                    policy.AllowAnyOrigin();
                }

                if (corsOptions.AllowedHeaders?.Count > 0)
                {
                    policy.WithHeaders(corsOptions.AllowedHeaders.ToArray());
                }
                else
                {
                    policy.AllowAnyHeader();
                }

                if (corsOptions.AllowedMethods?.Count > 0)
                {
                    policy.WithMethods(corsOptions.AllowedMethods.ToArray());
                }
                else
                {
                    policy.AllowAnyMethod();
                }

                if (corsOptions.ExposedHeaders?.Count > 0)
                {
                    policy.WithExposedHeaders(corsOptions.ExposedHeaders.ToArray());
                }

                // The CORS protocol forbids credentials with any origin, so they need listed origins.
                if (corsOptions.AllowCredentials && corsOptions.AllowedOrigins?.Count > 0)
                {
                    policy.AllowCredentials();
                }
                else
                {
                    policy.DisallowCredentials();
                }

                if (corsOptions.PreflightMaxAge > 0)
                {
                    policy.SetPreflightMaxAge(TimeSpan.FromSeconds(corsOptions.PreflightMaxAge));
                }
            }));

        return services;
    }

    /// <summary>
    /// Enables the IdentitySuite CORS policy in the request pipeline.
    /// </summary>
    /// <param name="app">The web application.</param>
    /// <returns>The web application for chaining.</returns>
    public static WebApplication UseCors(this WebApplication app)
    {
        app.UseCors(PolicyName);
        return app;
    }
}
