/*
 * Sets up the database-backed parts of the host from the options: the OpenIddict store, data
 * protection, Identity, the distributed cache, the application database and a health check. Each
 * method returns its builder or the service collection, so calls can be chained during startup,
 * and the last one asynchronously ensures that a database exists.
 */
using IdentitySuite.Abstractions.Models.Options;
using Microsoft.AspNetCore.DataProtection;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Diagnostics.HealthChecks;

namespace IdentitySuite.Abstractions.Interfaces;

public interface IDbStoreConfigurator
{
    /// <summary>
    /// The database provider name is passed apart from the options.
    /// </summary>
    public OpenIddictBuilder ConfigureOpenIddictStore(
        OpenIddictBuilder builder,
        IdentitySuiteOptions options,
        string dbProvider);


    /// <summary>
    /// Data protection takes the certificate store as well as the options and services.
    /// </summary>
    IDataProtectionBuilder ConfigureDataProtection(
        IdentitySuiteOptions identitySuiteOptions,
        IServiceCollection services,
        ICertificatesStore certificatesStore);

    IServiceCollection ConfigureIdentity(
          IdentitySuiteOptions identitySuiteOptions,
          IServiceCollection services);

    IServiceCollection ConfigureDistribuitedCache(
          IdentitySuiteOptions identitySuiteOptions,
          IServiceCollection services);
    IServiceCollection ConfigureApplicationDb(
          IdentitySuiteOptions identitySuiteOptions,
          IServiceCollection services);

    IHealthChecksBuilder ConfigureDbHealthCheck(
          IdentitySuiteOptions identitySuiteOptions,
          IServiceCollection services);

    /// <summary>
    /// Works from a raw connection string and database name rather than the options, and returns a
    /// bool.
    /// </summary>
    Task<bool> EnsureCreatedAsync(string connectionString, string databaseName, CancellationToken cancellationToken);
}
