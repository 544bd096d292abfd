using System.Reflection;
using System.Text.RegularExpressions;
using IdentitySuite.Abstractions.Constants;
using IdentitySuite.Abstractions.Data.Entities;
using IdentitySuite.Abstractions.Interfaces;
using IdentitySuite.Abstractions.Interfaces.Entities;
using IdentitySuite.Abstractions.Models.Options;
using IdentitySuite.Core.Data.DbContexts;
using IdentitySuite.Core.Services.Entities;
using Microsoft.AspNetCore.DataProtection;
using Microsoft.AspNetCore.Identity;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.DependencyInjection.Extensions;
using Microsoft.Extensions.Diagnostics.HealthChecks;

namespace IdentitySuite.Core.Infrastructure;

/// <summary>
/// Registers the suite's stores on one database engine. Identity and OpenIddict are registered here for
/// every engine; a derived class tells how its engine is configured and registers the other stores.
/// </summary>
public abstract class DbStoreConfiguratorBase : IDbStoreConfigurator
{
    public abstract IServiceCollection ConfigureApplicationDb(IdentitySuiteOptions identitySuiteOptions, IServiceCollection services);

    public abstract IDataProtectionBuilder ConfigureDataProtection(IdentitySuiteOptions identitySuiteOptions, IServiceCollection services,
        ICertificatesStore certificatesStore);

    public abstract IHealthChecksBuilder ConfigureDbHealthCheck(IdentitySuiteOptions identitySuiteOptions, IServiceCollection services);

    public abstract IServiceCollection ConfigureDistribuitedCache(IdentitySuiteOptions identitySuiteOptions, IServiceCollection services);

    public abstract Task<bool> EnsureCreatedAsync(string connectionString, string databaseName, CancellationToken cancellationToken);

    protected abstract DbContextOptionsBuilder ConfigureIdentityDbProvider(DbContextOptionsBuilder builder, string connectionString,
        string migrationsAssembly);

    protected abstract DbContextOptionsBuilder ConfigureOpenIddictDbProvider(DbContextOptionsBuilder builder, string connectionString,
        string migrationsAssembly);

    protected abstract string GetConnectionString(IdentitySuiteOptions options);

    protected abstract string GetDefaultMigrationsAssembly();

    /// <summary>
    /// Refuses a database name that does not match <see cref="ValidationRegex.DatabaseIdentifier"/>.
    /// </summary>
    protected static void EnsureValidDatabaseName(string databaseName)
    {
        if (string.IsNullOrEmpty(databaseName) || !Regex.IsMatch(databaseName, ValidationRegex.DatabaseIdentifier))
        {
            throw new ArgumentException($"'{databaseName}' is not a valid database name: use letters, digits and '_' only.",
                nameof(databaseName));
        }
    }

    /// <summary>
    /// Registers the Identity context, ASP.NET Core Identity on its EF stores with the default token providers,
    /// the custom store, manager and password hasher types that are set, and <see cref="IIdentitySuiteUserService"/>.
    /// </summary>
    public virtual IServiceCollection ConfigureIdentity(IdentitySuiteOptions identitySuiteOptions, IServiceCollection services)
    {
        var db = identitySuiteOptions.Database.Identity;
        ValidateWithDefaultContexts(identitySuiteOptions.Database);

        typeof(DbStoreConfiguratorBase).GetMethod(nameof(AddIdentityStores), BindingFlags.NonPublic | BindingFlags.Instance)!
            .MakeGenericMethod(db.UserType, db.RoleType, db.KeyType, db.DbContextType!)
            .Invoke(this, BindingFlags.DoNotWrapExceptions, null, [identitySuiteOptions, services], null);
        return services;
    }

    /// <summary>
    /// Registers the OpenIddict context with OpenIddict's entities for the key type, OpenIddict core on its
    /// EF Core stores, and the scope, token and authorization services.
    /// </summary>
    public virtual OpenIddictBuilder ConfigureOpenIddictStore(OpenIddictBuilder builder, IdentitySuiteOptions options, string dbProvider)
    {
        var db = options.Database.OpenIddict;
        ValidateWithDefaultContexts(options.Database);

        typeof(DbStoreConfiguratorBase).GetMethod(nameof(AddOpenIddictStores), BindingFlags.NonPublic | BindingFlags.Instance)!
            .MakeGenericMethod(db.DbContextType!, db.KeyType)
            .Invoke(this, BindingFlags.DoNotWrapExceptions, null, [builder, options], null);
        return builder;
    }

    /// <summary>
    /// Takes the default contexts where none is set, then refuses what <see cref="Database.ValidateConfiguration"/> refuses.
    /// </summary>
    private static void ValidateWithDefaultContexts(Database database)
    {
        database.Identity.DbContextType ??= typeof(DefaultIdentityUserDbContext);
        database.OpenIddict.DbContextType ??= typeof(DefaultIdentityServerDbContext);
        database.ValidateConfiguration();
    }

    private void AddIdentityStores<TUser, TRole, TKey, TContext>(IdentitySuiteOptions options, IServiceCollection services)
        where TUser : IdentitySuiteUser<TKey>, new()
        where TRole : IdentitySuiteRole<TKey>
        where TKey : IEquatable<TKey>
        where TContext : DbContext
    {
        var db = options.Database.Identity;
        var connectionString = GetConnectionString(options);
        var migrationsAssembly = db.MigrationsAssembly ?? GetDefaultMigrationsAssembly();
        services.AddDbContext<TContext>(builder => ConfigureIdentityDbProvider(builder, connectionString, migrationsAssembly));

        services.AddIdentity<TUser, TRole>(identity => identity.Stores.SchemaVersion = IdentitySchemaVersions.Version3)
            .AddEntityFrameworkStores<TContext>()
            .AddDefaultTokenProviders();

        Override(services, typeof(IUserStore<TUser>), db.UserStoreType);
        Override(services, typeof(IRoleStore<TRole>), db.RoleStoreType);
        Override(services, typeof(UserManager<TUser>), db.UserManagerType);
        Override(services, typeof(SignInManager<TUser>), db.SignInManagerType);
        Override(services, typeof(RoleManager<TRole>), db.RoleManagerType);
        Override(services, typeof(IPasswordHasher<TUser>), db.PasswordHasherType);

        services.AddHttpContextAccessor();
        services.AddScoped<IIdentitySuiteUserService, IdentitySuiteUserService<TUser, TKey>>();
    }

    private void AddOpenIddictStores<TContext, TKey>(OpenIddictBuilder builder, IdentitySuiteOptions options)
        where TContext : DbContext
        where TKey : IEquatable<TKey>
    {
        var connectionString = GetConnectionString(options);
        var migrationsAssembly = options.Database.OpenIddict.MigrationsAssembly ?? GetDefaultMigrationsAssembly();
        builder.Services.AddDbContext<TContext>(dbOptions =>
        {
            ConfigureOpenIddictDbProvider(dbOptions, connectionString, migrationsAssembly);
            dbOptions.UseOpenIddict<TKey>();
        });

        // Bulk deletes whose subquery reads their own target table are refused by MySQL and MariaDB.
        builder.AddCore(core => core.UseEntityFrameworkCore()
            .UseDbContext<TContext>()
            .ReplaceDefaultEntities<TKey>()
            .DisableBulkOperations());

        builder.Services.AddHttpContextAccessor();
        builder.Services.AddScoped<IOpenIddictScopeService, OpenIddictScopeService<TKey>>();
        builder.Services.AddScoped<IOpenIddictTokenService, OpenIddictTokenService<TKey>>();
        builder.Services.AddScoped<IOpenIddictAuthorizationService, OpenIddictAuthorizationService<TKey>>();
    }

    /// <summary>
    /// Puts a custom type, when one is set, in place of the service, and lets it be resolved by its own type too.
    /// </summary>
    private static void Override(IServiceCollection services, Type serviceType, Type? customType)
    {
        if (customType is null)
        {
            return;
        }

        services.Replace(ServiceDescriptor.Scoped(serviceType, customType));
        services.TryAddScoped(customType, provider => provider.GetRequiredService(serviceType));
    }
}
