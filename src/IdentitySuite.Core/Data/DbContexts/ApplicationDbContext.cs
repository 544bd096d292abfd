/*
 * Entity Framework context for message templates, security and admin audit logs, client appearance
 * and client image usage records. Each set property returns the context's Set<T>(), and
 * OnModelCreating applies a configuration class for every entity except MessageTemplate, which is
 * mapped by convention.
 */
using IdentitySuite.Abstractions.Data.Entities;
using IdentitySuite.Core.Data.Configuration;
using Microsoft.EntityFrameworkCore;

namespace IdentitySuite.Core.Data.DbContexts
{
    public sealed class ApplicationDbContext : DbContext
    {
        public ApplicationDbContext(DbContextOptions<ApplicationDbContext> options)
            : base(options)
        {
        }
        
        public DbSet<MessageTemplate> MessageTemplates => Set<MessageTemplate>();
        public DbSet<SecurityAuditLog> SecurityAuditLogs => Set<SecurityAuditLog>();
        public DbSet<AdminAuditLog> AdminAuditLogs => Set<AdminAuditLog>();
        public DbSet<ClientAppearance> ClientAppearances => Set<ClientAppearance>();
        public DbSet<ClientImageUsage> ClientImageUsages => Set<ClientImageUsage>();

        /// <summary>
        /// The mappings for the four configured entities live in their own configuration classes.
        /// </summary>
        protected override void OnModelCreating(ModelBuilder modelBuilder)
        {
            base.OnModelCreating(modelBuilder);

            modelBuilder.ApplyConfiguration(new SecurityAuditLogConfiguration());
            modelBuilder.ApplyConfiguration(new AdminAuditLogConfiguration());
            modelBuilder.ApplyConfiguration(new ClientAppearanceConfiguration());
            modelBuilder.ApplyConfiguration(new ClientImageUsageConfiguration());
        }
    }
}
