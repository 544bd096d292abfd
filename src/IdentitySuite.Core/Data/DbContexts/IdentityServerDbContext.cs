/*
 * Maps the four OpenIddict entity types for the chosen key type to named tables under one
 * IdentityServer schema. OnModelCreating runs the base configuration first and then this mapping,
 * so these table and key settings are applied last.
 */
using IdentitySuite.Abstractions.Data.Entities;
using IdentitySuite.Core.Services;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using OpenIddict.EntityFrameworkCore.Models;

namespace IdentitySuite.Core.Data.DbContexts;

/// <summary>
/// Database context for Identity + OpenIddict.
/// This version configures GUIDv7 key generation when TKey is Guid.
/// </summary>
public class IdentityServerDbContext<TKey> : DbContext
    where TKey : IEquatable<TKey>
{
    /// <summary>
    /// Shared by all four tables, so changing it moves every one of them to another schema.
    /// </summary>
    private const string identityServerSchema = "IdentityServer";

    public IdentityServerDbContext(DbContextOptions options) : base(options)
    {
    }

    protected override void OnModelCreating(ModelBuilder modelBuilder)
    {
        base.OnModelCreating(modelBuilder);
        // Passing the schema as an argument keeps the static mapping method free of instance
        // state.
        ConfigureIdentityServerSchema(modelBuilder, identityServerSchema);
    }

    private static void ConfigureIdentityServerSchema(ModelBuilder builder, string schema)
    {
        builder.Entity<OpenIddictEntityFrameworkCoreApplication<TKey>>(entity =>
        {
            entity.ToTable("Applications", schema);

            // The check depends only on TKey. For a non-Guid key such as string, Id keeps the
            // provider's default handling. For Guid, each added row without an Id gets one from
            // GuidV7ValueGenerator.
            if (typeof(TKey) == typeof(Guid))
            {
                entity.Property(e => e.Id).HasValueGenerator<GuidV7ValueGenerator>().ValueGeneratedOnAdd();
            }
        });

        builder.Entity<OpenIddictEntityFrameworkCoreAuthorization<TKey>>(entity =>
        {
            entity.ToTable("Authorizations", schema);

            if (typeof(TKey) == typeof(Guid))
            {
                entity.Property(e => e.Id).HasValueGenerator<GuidV7ValueGenerator>().ValueGeneratedOnAdd();
            }
        });

        builder.Entity<OpenIddictEntityFrameworkCoreScope<TKey>>(entity =>
        {
            entity.ToTable("Scopes", schema);

            if (typeof(TKey) == typeof(Guid))
            {
                entity.Property(e => e.Id).HasValueGenerator<GuidV7ValueGenerator>().ValueGeneratedOnAdd();
            }
        });

        builder.Entity<OpenIddictEntityFrameworkCoreToken<TKey>>(entity =>
        {
            entity.ToTable("Tokens", schema);

            if (typeof(TKey) == typeof(Guid))
            {
                // This is the same Guid-only rule as for applications, authorizations and scopes.
                entity.Property(e => e.Id).HasValueGenerator<GuidV7ValueGenerator>().ValueGeneratedOnAdd();
            }
        });
    }
}
