/*
 * Stores ASP.NET Core Data Protection keys through Entity Framework by implementing
 * IDataProtectionKeyContext, which exposes the DataProtectionKeys set.
 */
using Microsoft.AspNetCore.DataProtection.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore;

namespace IdentitySuite.Core.Data.DbContexts
{
    public sealed class DataProtectionKeyDbContext : DbContext, IDataProtectionKeyContext
    {
        public DataProtectionKeyDbContext(DbContextOptions<DataProtectionKeyDbContext> options)
            : base(options)
        {
        }
        
        public DbSet<DataProtectionKey> DataProtectionKeys => Set<DataProtectionKey>();

        protected override void OnModelCreating(ModelBuilder modelBuilder)
        {
            // Every table of this context lands in the IdentitySuite schema.
            modelBuilder.HasDefaultSchema("IdentitySuite");
        }
    }
}
