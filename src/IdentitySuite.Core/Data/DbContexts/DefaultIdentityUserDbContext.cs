/*
 * Closes the generic user context over the suite's own user, role, claim, login and token entities
 * with Guid keys, plus the framework's passkey entity, so Identity stores can be bound to one
 * concrete context.
 */
using IdentitySuite.Abstractions.Data.Entities;
using IdentitySuite.Core.Data.Configuration;
using Microsoft.AspNetCore.Identity;
using Microsoft.EntityFrameworkCore;

namespace IdentitySuite.Core.Data.DbContexts
{
    public sealed class DefaultIdentityUserDbContext :
        IdentityUserDbContext<DefaultIdentitySuiteUser,
        DefaultIdentitySuiteRole,
        Guid,
        DefaultIdentitySuiteUserClaim,
        DefaultIdentitySuiteUserRole,
        DefaultIdentitySuiteUserLogin,
        DefaultIdentitySuiteRoleClaim,
        DefaultIdentitySuiteUserToken,
        IdentityUserPasskey<Guid>>
    {
        public DefaultIdentityUserDbContext(DbContextOptions<DefaultIdentityUserDbContext> options)
            : base(options)
        {
        }
    }
}
