/*
 * Defines role management over IIdentitySuiteRole: building an instance, finding it by name or id,
 * storing create, update and delete with IdentityResult outcomes, and adding, reading and removing
 * role claims.
 */
using System.Security.Claims;
using Microsoft.AspNetCore.Identity;

namespace IdentitySuite.Abstractions.Interfaces.Entities;

public interface IIdentitySuiteRoleService
{
    IIdentitySuiteRole CreateRole();
    Task<IIdentitySuiteRole?> FindByNameAsync(string roleName);
    Task<IIdentitySuiteRole?> FindByIdAsync(string roleId);
    Task<IdentityResult> CreateAsync(IIdentitySuiteRole role);
    Task<IdentityResult> UpdateAsync(IIdentitySuiteRole role);
    Task<IdentityResult> DeleteAsync(IIdentitySuiteRole role);

    Task<IdentityResult> AddClaimAsync(IIdentitySuiteRole role, Claim claim);
    Task<IList<Claim>> GetClaimsAsync(IIdentitySuiteRole role);
    Task<IdentityResult> RemoveClaimAsync(IIdentitySuiteRole role, Claim claim);

    /// <summary>
    /// Typed as object, so callers must cast it before use.
    /// </summary>
    object RoleManager { get; }
}
