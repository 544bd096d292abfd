/*
 * An Entity Framework Core identity context that puts every identity table in the "IdentityUser"
 * schema, renames key columns to UserId and RoleId, and wires users to roles through the UserRoles
 * join entity. Both save methods run the same loop: they stamp ITimestampEntity entries, try to
 * save, and on a concurrency conflict reload the stored values and retry with the client's changes
 * kept. Model configuration runs after the base identity setup so that its table and column
 * settings take precedence.
 */
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using IdentitySuite.Abstractions.Data.Entities;
using IdentitySuite.Abstractions.Interfaces.Entities;
using IdentitySuite.Core.Services;
using Microsoft.AspNetCore.Identity;
using Microsoft.AspNetCore.Identity.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore;

namespace IdentitySuite.Core.Data.DbContexts;

public class IdentityUserDbContext<TUser, TRole, TKey, TUserClaim, TUserRole, TUserLogin, TRoleClaim, TUserToken, TUserPasskey>
    : IdentityDbContext<TUser, TRole, TKey, TUserClaim, TUserRole, TUserLogin, TRoleClaim, TUserToken>
    where TUser : IdentitySuiteUser<TKey>
    where TRole : IdentitySuiteRole<TKey>
    where TKey : IEquatable<TKey>
    where TUserClaim : IdentitySuiteUserClaim<TKey>
    where TUserRole : IdentitySuiteUserRole<TKey>
    where TUserLogin : IdentitySuiteUserLogin<TKey>
    where TRoleClaim : IdentitySuiteRoleClaim<TKey>
    where TUserToken : IdentitySuiteUserToken<TKey>
    where TUserPasskey : IdentityUserPasskey<TKey>
{
    private const string identityUserSchema = "IdentityUser";
    private const string userId = "UserId";
    private const string roleId = "RoleId";

    public IdentityUserDbContext(DbContextOptions options)
        : base(options)
    {
    }

    protected override void OnModelCreating(ModelBuilder builder)
    {
        // The IdentitySuite base classes are kept out of the model so that only the concrete type
        // arguments are mapped as entities.
        builder.Ignore<IdentitySuiteUser<TKey>>();
        builder.Ignore<IdentitySuiteRole<TKey>>();
        builder.Ignore<IdentitySuiteUserClaim<TKey>>();
        builder.Ignore<IdentitySuiteUserLogin<TKey>>();
        builder.Ignore<IdentitySuiteRoleClaim<TKey>>();
        builder.Ignore<IdentitySuiteUserRole<TKey>>();
        builder.Ignore<IdentitySuiteUserToken<TKey>>();

        base.OnModelCreating(builder);
        // This runs after base.OnModelCreating, so the table names and column names here replace
        // the defaults that IdentityDbContext sets.
        ConfigureIdentityUserSchema(builder, identityUserSchema);
    }

    private static void ConfigureIdentityUserSchema(ModelBuilder builder, string schema)
    {
        builder.Entity<TUser>(entity =>
        {
            entity.ToTable("Users", schema);

            // The primary key column is named UserId, the same name as the foreign key columns in
            // UserRoles, UserLogins and UserTokens.
            entity.Property(e => e.Id).HasColumnName(userId);
            // InternalPassword stays on the entity class but has no column.
            entity.Ignore(e => e.InternalPassword);

            // The check is on the type argument, so it is made once when the model is built.
            // String or integer keys keep the default key generation.
            if (typeof(TKey) == typeof(Guid))
            {
                entity.Property(e => e.Id).HasValueGenerator<GuidV7ValueGenerator>().ValueGeneratedOnAdd();
            }
        });

        builder.Entity<TRole>(entity =>
        {
            entity.ToTable("Roles", schema);
            entity.Property(e => e.Id).HasColumnName(roleId);

            if (typeof(TKey) == typeof(Guid))
            {
                entity.Property(e => e.Id).HasValueGenerator<GuidV7ValueGenerator>().ValueGeneratedOnAdd();
            }
        });

        builder.Entity<TUserRole>(entity =>
        {
            entity.ToTable("UserRoles", schema);
            entity.Property(e => e.UserId).HasColumnName(userId);
            entity.Property(e => e.RoleId).HasColumnName(roleId);
        });

        builder.Entity<TUserClaim>(entity => { entity.ToTable("UserClaims", schema); });

        builder.Entity<TUserLogin>(entity =>
        {
            entity.ToTable("UserLogins", schema);
            entity.Property(e => e.UserId).HasColumnName(userId);
        });

        builder.Entity<TUserToken>(entity =>
        {
            entity.ToTable("UserTokens", schema);
            entity.Property(e => e.UserId).HasColumnName(userId);
        });

        // The passkey table is mapped from IdentityUserPasskey<TKey> itself, not from the
        // TUserPasskey type argument.
        builder.Entity<IdentityUserPasskey<TKey>>(entity => { entity.ToTable("UserPasskeys", schema); });

        builder.Entity<TRoleClaim>(entity => { entity.ToTable("RoleClaims", schema); });

        // Customize Many-to-Many using UsingEntity and ToTable, 
        // and define FK explicitly to avoid PK/FK shadow property conflicts
        builder.Entity<TUser>()
            .HasMany<TRole>("Roles")
            .WithMany("Users")
            .UsingEntity<TUserRole>(
                u => u.HasOne<TRole>().WithMany().HasForeignKey(ur => ur.RoleId),
                l => l.HasOne<TUser>().WithMany().HasForeignKey(ur => ur.UserId),
                j =>
                {
                    // The composite key of UserId and RoleId lets a user hold a given role only
                    // once. This targets the same UserRoles table as the earlier TUserRole
                    // mapping.
                    j.HasKey(ur => new { ur.UserId, ur.RoleId });
                    j.ToTable("UserRoles", schema);
                });

        // Customize cascade deletes (optional, but standard)
        builder.Entity<TUser>().HasMany<TUserClaim>("Claims").WithOne().HasForeignKey(uc => uc.UserId).IsRequired()
            .OnDelete(DeleteBehavior.Cascade);
        // Together with the claims mapping above, this makes deleting a user delete its claims and
        // logins. Deleting a role deletes its role claims.
        builder.Entity<TUser>().HasMany<TUserLogin>("Logins").WithOne().HasForeignKey(ul => ul.UserId).IsRequired()
            .OnDelete(DeleteBehavior.Cascade);
        builder.Entity<TRole>().HasMany<TRoleClaim>("Claims").WithOne().HasForeignKey(uc => uc.RoleId).IsRequired()
            .OnDelete(DeleteBehavior.Cascade);
    }

    /// <summary>
    /// The filter lets three conflicts be retried, so a save is tried at most four times.
    /// retryCount goes 0, 1, 2, 3, and a fourth conflict, raised when retryCount is 3, propagates
    /// to the caller.
    /// </summary>
    public override int SaveChanges()
    {
        var retryCount = 0;
        while (true)
        {
            // Timestamps are set again on each attempt, so a retried save writes a fresh
            // LastUpdated.
            UpdateTimestamps();
            try
            {
                return base.SaveChanges();
            }
            catch (DbUpdateConcurrencyException ex) when (retryCount < 3)
            {
                retryCount++;
                foreach (var entry in ex.Entries)
                {
                    var databaseValues = entry.GetDatabaseValues();
                    // A null result means the row no longer exists. The entry is detached, so the
                    // next attempt skips it.
                    if (databaseValues == null)
                    {
                        entry.State = EntityState.Detached;
                    }
                    else
                    {
                        // The current values are cloned before the original values are overwritten
                        // with the stored ones. This makes the concurrency check match the
                        // database, and copying the clone back keeps the client's changes, so they
                        // are written over the stored row.
                        var currentValues = entry.CurrentValues.Clone();
                        entry.OriginalValues.SetValues(databaseValues);
                        entry.CurrentValues.SetValues(currentValues);
                    }
                }
            }
        }
    }

    /// <summary>
    /// This follows the same retry rules as SaveChanges. The cancellation token is passed to both
    /// the save and the reload of stored values.
    /// </summary>
    public override async Task<int> SaveChangesAsync(CancellationToken cancellationToken = default)
    {
        var retryCount = 0;
        while (true)
        {
            UpdateTimestamps();
            try
            {
                return await base.SaveChangesAsync(cancellationToken).ConfigureAwait(false);
            }
            catch (DbUpdateConcurrencyException ex) when (retryCount < 3)
            {
                retryCount++;
                foreach (var entry in ex.Entries)
                {
                    var databaseValues = await entry.GetDatabaseValuesAsync(cancellationToken).ConfigureAwait(false);
                    if (databaseValues == null)
                    {
                        entry.State = EntityState.Detached;
                    }
                    else
                    {
                        var currentValues = entry.CurrentValues.Clone();
                        entry.OriginalValues.SetValues(databaseValues);
                        entry.CurrentValues.SetValues(currentValues);
                    }
                }
            }
        }
    }

    private void UpdateTimestamps()
    {
        // One timestamp is used for the whole pass, so every entity in a batch gets the same
        // value. Added entries get both CreatedOn and LastUpdated, Modified entries only
        // LastUpdated, and Deleted or Unchanged entries are left alone.
        var utcNow = DateTimeOffset.UtcNow;
        foreach (var entityEntry in ChangeTracker.Entries<ITimestampEntity>()
                     .Where(entityEntry =>
                         entityEntry.State is EntityState.Added or EntityState.Modified))
        {
            if (entityEntry.State == EntityState.Added)
            {
                entityEntry.Entity.CreatedOn = utcNow;
            }

            entityEntry.Entity.LastUpdated = utcNow;
        }
    }
}
