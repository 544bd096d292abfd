/*
 * Closes the generic server context over Guid keys so it can be registered with its own typed
 * options.
 */
using Microsoft.EntityFrameworkCore;

namespace IdentitySuite.Core.Data.DbContexts
{
    public sealed class DefaultIdentityServerDbContext : IdentityServerDbContext<Guid>
    {
        public DefaultIdentityServerDbContext(
            DbContextOptions<DefaultIdentityServerDbContext> options)
            : base(options)
        {
            
        }
    }
}
