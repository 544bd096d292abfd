/*
 * Entity Framework Core context that exposes SessionCache rows and places its model under the
 * IdentitySuite schema.
 */
using IdentitySuite.Abstractions.Data.Entities;
using Microsoft.EntityFrameworkCore;

namespace IdentitySuite.Core.Data.DbContexts;

public sealed class DistributedCacheDbContext(DbContextOptions<DistributedCacheDbContext> options)
    : DbContext(options)
{
    public DbSet<SessionCache> SessionCaches => Set<SessionCache>();

    protected override void OnModelCreating(ModelBuilder modelBuilder)
    {
        // Any table without its own explicit schema is created under IdentitySuite instead of the
        // provider's default schema.
        modelBuilder.HasDefaultSchema("IdentitySuite");
    }
}
