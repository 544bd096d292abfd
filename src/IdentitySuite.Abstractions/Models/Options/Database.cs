using System.Text.Json.Serialization;
using IdentitySuite.Abstractions.Data.Entities;
using Microsoft.AspNetCore.Identity;
using Microsoft.EntityFrameworkCore;

namespace IdentitySuite.Abstractions.Models.Options;

public sealed class Database
{
    public ConnectionStrings? ConnectionStrings { get; set; }
    public bool Initialize { get; set; }
    public bool ApplyMigrations { get; set; }
    public string? ProviderAssemblyName { get; set; }

    /// <summary>
    /// Validates configuration at startup. Call this after loading configuration
    /// to catch missing or mismatched generic type arguments early rather than
    /// at request time when EF Core's internal calls fail unpredictably.
    /// </summary>
    public void ValidateConfiguration()
    {
        ValidateIdentityDb(Identity);
        ValidateOpenIddictDb(OpenIddict);
    }

    private static void ValidateIdentityDb(IdentityDbOptions db)
    {
        ArgumentNullException.ThrowIfNull(db.UserType);
        ArgumentNullException.ThrowIfNull(db.RoleType);
        ArgumentNullException.ThrowIfNull(db.KeyType);
        ArgumentNullException.ThrowIfNull(db.DbContextType);

        // KeyType must implement IEquatable<KeyType>
        if (!typeof(IEquatable<>).MakeGenericType(db.KeyType).IsAssignableFrom(db.KeyType))
        {
            throw new InvalidOperationException(
                $"{nameof(db.KeyType)} '{db.KeyType.Name}' must implement " +
                $"IEquatable<{db.KeyType.Name}>. Common types (Guid, int, string) already satisfy this.");
        }

        // User type must inherit from IdentitySuiteUser<TKey>
        if (!IsSubclassOfGeneric(db.UserType, typeof(IdentitySuiteUser<>)))
        {
            throw new InvalidOperationException(
                $"{nameof(db.UserType)} '{db.UserType.Name}' must inherit from " +
                $"IdentitySuiteUser<{db.KeyType.Name}>.");
        }

        // Role type must inherit from IdentitySuiteRole<TKey>
        if (!IsSubclassOfGeneric(db.RoleType, typeof(IdentitySuiteRole<>)))
        {
            throw new InvalidOperationException(
                $"{nameof(db.RoleType)} '{db.RoleType.Name}' must inherit from " +
                $"IdentitySuiteRole<{db.KeyType.Name}>.");
        }

        // Key types must match between entities and options
        var userKeyType = GetGenericArgumentFromBase(db.UserType, typeof(IdentitySuiteUser<>));
        if (userKeyType != db.KeyType)
        {
            throw new InvalidOperationException(
                $"{nameof(db.UserType)} '{db.UserType.Name}' uses key type " +
                $"'{userKeyType?.Name ?? "unknown"}' but {nameof(db.KeyType)} is '{db.KeyType.Name}'. They must match.");
        }

        var roleKeyType = GetGenericArgumentFromBase(db.RoleType, typeof(IdentitySuiteRole<>));
        if (roleKeyType != db.KeyType)
        {
            throw new InvalidOperationException(
                $"{nameof(db.RoleType)} '{db.RoleType.Name}' uses key type " +
                $"'{roleKeyType?.Name ?? "unknown"}' but {nameof(db.KeyType)} is '{db.KeyType.Name}'. They must match.");
        }

        // If a custom PasswordHasherType is set, validate it implements IPasswordHasher<TUser>
        if (db.PasswordHasherType is not null)
        {
            if (!typeof(IPasswordHasher<>).MakeGenericType(db.UserType).IsAssignableFrom(db.PasswordHasherType))
            {
                throw new InvalidOperationException(
                    $"{nameof(db.PasswordHasherType)} '{db.PasswordHasherType.Name}' " +
                    $"must implement IPasswordHasher<{db.UserType.Name}>.");
            }
        }
    }

    private static void ValidateOpenIddictDb(OpenIddictDbOptions db)
    {
        ArgumentNullException.ThrowIfNull(db.DbContextType);
        ArgumentNullException.ThrowIfNull(db.KeyType);

        if (!typeof(IEquatable<>).MakeGenericType(db.KeyType).IsAssignableFrom(db.KeyType))
        {
            throw new InvalidOperationException(
                $"{nameof(db.KeyType)} '{db.KeyType.Name}' must implement " +
                $"IEquatable<{db.KeyType.Name}>.");
        }

        // DbContextType must be a DbContext
        if (!typeof(DbContext).IsAssignableFrom(db.DbContextType))
        {
            throw new InvalidOperationException(
                $"{nameof(db.DbContextType)} '{db.DbContextType.Name}' " +
                $"must inherit from DbContext.");
        }
    }

    /// <summary>
    /// Walks the inheritance hierarchy to check if <paramref name="type"/>
    /// (or any of its base types) is a closed or open generic instantiation
    /// matching or derived from <paramref name="openGenericBase"/>.
    ///
    /// For example: UserType = typeof(DefaultIdentitySuiteUser)
    ///   → BaseType = IdentitySuiteUser&lt;Guid&gt;
    ///   → GetGenericTypeDefinition() = IdentitySuiteUser&lt;&gt;
    ///   → matches typeof(IdentitySuiteUser&lt;&gt;) ✅
    /// </summary>
    private static bool IsSubclassOfGeneric(Type type, Type openGenericBase)
    {
        var current = type;
        while (current != null && current != typeof(object))
        {
            var currentDef = current.IsGenericType
                ? current.GetGenericTypeDefinition()
                : current;

            if (currentDef == openGenericBase)
                return true;

            current = current.BaseType;
        }
        return false;
    }

    /// <summary>
    /// Given a type that derives from (or is) <paramref name="openGenericBase"/>,
    /// returns the first generic argument of that closed instantiation.
    ///
    /// For example: DefaultIdentitySuiteUser → BaseType IdentitySuiteUser&lt;Guid&gt;
    ///   → GenericTypeDefinition IdentitySuiteUser&lt;&gt;
    ///   → GetGenericArguments()[0] = Guid
    /// </summary>
    private static Type? GetGenericArgumentFromBase(Type type, Type openGenericBase)
    {
        var current = type;
        while (current != null && current != typeof(object))
        {
            if (current.IsGenericType && current.GetGenericTypeDefinition() == openGenericBase)
                return current.GetGenericArguments()[0];

            current = current.BaseType;
        }
        return null;
    }
    
    [JsonIgnore(Condition = JsonIgnoreCondition.Always)]
    public IdentityDbOptions Identity { get; set; } = new();

    [JsonIgnore(Condition = JsonIgnoreCondition.Always)]
    public OpenIddictDbOptions OpenIddict { get; set; } = new();
}

public sealed class ConnectionStrings
{
    public string? SqlServerConnection { get; set; }
    public string? PostgreSqlConnection { get; set; }
    public string? MySqlConnection { get; set; }
}
