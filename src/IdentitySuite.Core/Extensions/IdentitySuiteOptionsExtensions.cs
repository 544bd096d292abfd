using IdentitySuite.Abstractions.Data.Entities;
using IdentitySuite.Abstractions.Models.Options;
using Microsoft.EntityFrameworkCore;

namespace IdentitySuite.Core.Extensions;

/// <summary>
/// Extension methods for <see cref="IdentitySuiteOptions"/> to configure custom identity types and stores.
/// </summary>
public static class IdentitySuiteOptionsExtensions
{
    /// <summary>
    /// Configures IdentitySuite to use custom user, role, and key types.
    /// </summary>
    /// <typeparam name="TUser">The custom user type.</typeparam>
    /// <typeparam name="TRole">The custom role type.</typeparam>
    /// <typeparam name="TKey">The key type used by the identity types.</typeparam>
    /// <param name="identitySuiteOptions">The IdentitySuite options.</param>
    /// <returns>The <see cref="IdentitySuiteOptions"/> for chaining.</returns>
    public static IdentitySuiteOptions UseCustomIdentity<TUser, TRole, TKey>(this IdentitySuiteOptions identitySuiteOptions)
    where TUser : IdentitySuiteUser<TKey>
        where TRole : IdentitySuiteRole<TKey>
        where TKey : IEquatable<TKey>
    {
        identitySuiteOptions.Database.Identity.UserType = typeof(TUser);
        identitySuiteOptions.Database.Identity.RoleType = typeof(TRole);
        identitySuiteOptions.Database.Identity.KeyType = typeof(TKey);
        return identitySuiteOptions;
    }

    /// <summary>
    /// Configures IdentitySuite to use a custom database context.
    /// </summary>
    /// <typeparam name="TContext">The custom database context type.</typeparam>
    /// <param name="identitySuiteOptions">The IdentitySuite options.</param>
    /// <returns>The <see cref="IdentitySuiteOptions"/> for chaining.</returns>
    public static IdentitySuiteOptions UseCustomDbContext<TContext>(this IdentitySuiteOptions identitySuiteOptions)
         where TContext : DbContext
    {
        identitySuiteOptions.Database.Identity.DbContextType = typeof(TContext);
        return identitySuiteOptions;
    }

    /// <summary>
    /// Configures IdentitySuite to use custom user and role store types.
    /// </summary>
    /// <typeparam name="TUserStore">The custom user store type.</typeparam>
    /// <typeparam name="TRoleStore">The custom role store type.</typeparam>
    /// <param name="identitySuiteOptions">The IdentitySuite options.</param>
    /// <returns>The <see cref="IdentitySuiteOptions"/> for chaining.</returns>
    public static IdentitySuiteOptions UseCustomStores<TUserStore, TRoleStore>(this IdentitySuiteOptions identitySuiteOptions)
    {
        identitySuiteOptions.Database.Identity.UserStoreType = typeof(TUserStore);
        identitySuiteOptions.Database.Identity.RoleStoreType = typeof(TRoleStore);
        return identitySuiteOptions;
    }
}
