/*
 * Registers MySQL-backed storage for the identity suite: a pooled factory for the application
 * context, scoped contexts for data-protection keys and the distributed cache, a health check, and
 * the provider setup the base class applies to the identity and OpenIddict contexts. Every context
 * gets the same provider options: schema names ignored, retry on transient failures, and a
 * migrations assembly. The server version is detected by opening a connection when context options
 * are built, so the database must be reachable then. EnsureCreatedAsync works through the mysql
 * system database to check for the target schema and create it.
 */
using IdentitySuite.Abstractions.Constants;
using IdentitySuite.Abstractions.Interfaces;
using IdentitySuite.Abstractions.Models.Options;
using IdentitySuite.Core.Data.DbContexts;
using IdentitySuite.Core.Infrastructure;
using Microsoft.AspNetCore.DataProtection;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Diagnostics.HealthChecks;
using Microting.EntityFrameworkCore.MySql.Infrastructure;
using MySqlConnector;
using Pomelo.Extensions.Caching.MySql;

namespace IdentitySuite.EntityFrameworkCore.MySql
{
    public class MySqlDbStoreConfigurator : DbStoreConfiguratorBase
    {
        /// <summary>
        /// Default migrations assembly for the application, data-protection and cache contexts, and
        /// the value GetDefaultMigrationsAssembly hands to the base class.
        /// </summary>
        private const string _mySqlAssembly = "IdentitySuite.EntityFrameworkCore.MySql";

        public override IServiceCollection ConfigureApplicationDb(IdentitySuiteOptions identitySuiteOptions, IServiceCollection services)
        {
            // UseMySql receives the raw connection string, but AutoDetect goes through
            // GetConnectionString, so a missing MySqlConnection throws InvalidOperationException
            // once options are built. The final argument caps the pool at 1024 retained context
            // instances.
            services.AddPooledDbContextFactory<ApplicationDbContext>(options => options.UseMySql(identitySuiteOptions.Database.ConnectionStrings?.MySqlConnection, ServerVersion.AutoDetect(GetConnectionString(identitySuiteOptions)), sqlOptions =>
                                                                                                                                                                {
                                                                                                                                                                    // Ignore drops schema names from the model, so
                                                                                                                                                                    // tables are created in the database named by the
                                                                                                                                                                    // connection string.
                                                                                                                                                                    sqlOptions.SchemaBehavior(MySqlSchemaBehavior.Ignore);
                                                                                                                                                                    // With a retrying execution strategy, EF Core
                                                                                                                                                                    // requires transactions the caller opens to run
                                                                                                                                                                    // inside that strategy.
                                                                                                                                                                    sqlOptions.EnableRetryOnFailure();
                                                                                                                                                                    sqlOptions.MigrationsAssembly(_mySqlAssembly);
                                                                                                                                                                }), 1024);
            return services;
        }

        public override IDataProtectionBuilder ConfigureDataProtection(IdentitySuiteOptions identitySuiteOptions, IServiceCollection services, ICertificatesStore certificatesStore)
        {
            // The key context is registered scoped because PersistKeysToDbContext resolves it from
            // a scope. Keys are encrypted with the current certificate, can be decrypted with any
            // listed certificate so rotated certificates keep working, and are shared by every
            // instance using the same application name.
            return services
                .AddDbContext<DataProtectionKeyDbContext>(options => options.UseMySql(identitySuiteOptions.Database.ConnectionStrings?.MySqlConnection, ServerVersion.AutoDetect(GetConnectionString(identitySuiteOptions)), sqlOptions =>
                                                                                                                                                        {
                                                                                                                                                                sqlOptions.SchemaBehavior(MySqlSchemaBehavior.Ignore);
                                                                                                                                                                sqlOptions.EnableRetryOnFailure();
                                                                                                                                                                sqlOptions.MigrationsAssembly(_mySqlAssembly);
                                                                                                                                                        }), ServiceLifetime.Scoped, ServiceLifetime.Scoped)
                .AddDataProtection()
                .SetApplicationName(ApplicationBase.DefaultName)
                .ProtectKeysWithCertificate(certificatesStore.EncryptionCertificate)
                .UnprotectKeysWithAnyCertificate(certificatesStore.DecryptionCertificates)
                .PersistKeysToDbContext<DataProtectionKeyDbContext>()
                .SetDefaultKeyLifetime(TimeSpan.FromDays(90));
        }

        public override IHealthChecksBuilder ConfigureDbHealthCheck(IdentitySuiteOptions identitySuiteOptions, IServiceCollection services)
        {
            // Unlike the context registrations, the health check takes the connection string
            // directly, without the null check in GetConnectionString.
            return services.AddHealthChecks()
                .AddMySql(identitySuiteOptions.Database.ConnectionStrings?.MySqlConnection);
        }

        public override IServiceCollection ConfigureDistribuitedCache(IdentitySuiteOptions identitySuiteOptions, IServiceCollection services)
        {
            // The cache context is registered here, and the Pomelo distributed cache below also
            // opens its own connections from the same connection string.
            return services.AddDbContext<DistributedCacheDbContext>(options => options.UseMySql(identitySuiteOptions.Database.ConnectionStrings?.MySqlConnection, ServerVersion.AutoDetect(GetConnectionString(identitySuiteOptions)), sqlOptions =>
                                                                                                                                                        {
                                                                                                                                                                sqlOptions.SchemaBehavior(MySqlSchemaBehavior.Ignore);
                                                                                                                                                                sqlOptions.EnableRetryOnFailure();
                                                                                                                                                                sqlOptions.MigrationsAssembly(_mySqlAssembly);
                                                                                                                                                        }), ServiceLifetime.Scoped, ServiceLifetime.Scoped)
                .AddDistributedMySqlCache(options =>
                {
                    options.ConnectionString = identitySuiteOptions.Database.ConnectionStrings?.MySqlConnection;
                    // Cache entries go to this table inside the connection's database.
                    options.TableName = "SessionCaches";
                });
        }

        /// <summary>
        /// Called by the base class with a connection string and migrations assembly it chooses.
        /// Version detection uses that same string.
        /// </summary>
        protected override DbContextOptionsBuilder ConfigureIdentityDbProvider(
            DbContextOptionsBuilder builder,
            string connectionString,
            string migrationsAssembly)
        {
            return builder.UseMySql(connectionString, ServerVersion.AutoDetect(connectionString), sqlOptions =>
            {
                sqlOptions.SchemaBehavior(MySqlSchemaBehavior.Ignore);
                sqlOptions.EnableRetryOnFailure();
                sqlOptions.MigrationsAssembly(migrationsAssembly);
            });
        }

        protected override DbContextOptionsBuilder ConfigureOpenIddictDbProvider(
            DbContextOptionsBuilder builder,
            string connectionString,
            string migrationsAssembly)
        {
            return builder.UseMySql(connectionString, ServerVersion.AutoDetect(connectionString), sqlOptions =>
            {
                sqlOptions.SchemaBehavior(MySqlSchemaBehavior.Ignore);
                sqlOptions.EnableRetryOnFailure();
                sqlOptions.MigrationsAssembly(migrationsAssembly);
            });
        }

        /// <summary>
        /// Only null is rejected. An empty string passes and fails later when a connection is
        /// attempted.
        /// </summary>
        protected override string GetConnectionString(IdentitySuiteOptions options)
        {
            var connection = options.Database.ConnectionStrings?.MySqlConnection;
            if (connection == null)
            {
                throw new InvalidOperationException("MySQL connection string not found");
            }
            return connection;
        }

        protected override string GetDefaultMigrationsAssembly()
        {
            return _mySqlAssembly;
        }

        /// <summary>
        /// Returns true when the database was created and false when it already existed. The
        /// base-class name check runs before any connection is opened.
        /// </summary>
        public override async Task<bool> EnsureCreatedAsync(string connectionString, string databaseName, CancellationToken cancellationToken)
        {
            EnsureValidDatabaseName(databaseName);

            // Connect to the "mysql" system database
            var builder = new MySqlConnectionStringBuilder(connectionString) { Database = "mysql" };
            // Pointing at mysql lets the connection open even when the target database does not
            // exist yet.
            await using var connection = new MySqlConnection(builder.ConnectionString);
            await connection.OpenAsync(cancellationToken);

            await using var command = connection.CreateCommand();
            // The lookup can use a parameter because the name is compared as a value here, not
            // used as an identifier.
            command.CommandText = "SELECT COUNT(*) FROM INFORMATION_SCHEMA.SCHEMATA WHERE SCHEMA_NAME = @databaseName";
            command.Parameters.AddWithValue("@databaseName", databaseName);

            var exists = await command.ExecuteScalarAsync(cancellationToken);
            // COUNT(*) comes back as a 64-bit integer, hence the cast. For example, if the
            // database exists, the count is 1 and the method returns without creating anything.
            if (exists != null && (long)exists > 0)
            {
                return false;
            }

            // Identifiers cannot be passed as parameters, so the name is wrapped in backticks with
            // inner backticks doubled. For example, a`b becomes `a``b`.
            command.CommandText = "CREATE DATABASE `" + databaseName.Replace("`", "``") + "`";
            // The lookup parameter is removed because the CREATE statement has no placeholders.
            command.Parameters.Clear();

            await command.ExecuteNonQueryAsync(cancellationToken);
            return true;
        }
    }
}
