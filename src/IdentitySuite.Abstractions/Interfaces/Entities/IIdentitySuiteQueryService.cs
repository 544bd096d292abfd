using IdentitySuite.Abstractions.Models.Dashboard;
using IdentitySuite.Abstractions.Models.Manage;

namespace IdentitySuite.Abstractions.Interfaces.Entities;

/// <summary>
/// Store-agnostic read/query operations for the Identity domain,
/// including aggregation queries for dashboards.
/// </summary>
public interface IIdentitySuiteQueryService
{
    // ── User queries ──

    Task<UserInfo?> GetUserAsync(string userId, CancellationToken cancellationToken = default);
    Task<List<UserInfo>> GetUsersAsync(CancellationToken cancellationToken = default);
    Task<List<string>> GetAdministratorsAsync(CancellationToken cancellationToken = default);
    Task<List<UserInfo>> GetUsersInRoleAsync(string roleName, CancellationToken cancellationToken = default);

    // ── Dashboard aggregations ──

    /// <summary>
    /// Aggregates user counts grouped by status (active, inactive, locked).
    /// </summary>
    Task<UserCountsSnapshot> GetUserCountsAsync(CancellationToken cancellationToken = default);

    /// <summary>
    /// Gets users currently locked out, with their lockout end timestamp.
    /// </summary>
    Task<List<LockedOutUserProjection>> GetLockedOutUsersAsync(CancellationToken cancellationToken = default);

    // ── Role queries ──

    Task<RoleInfo?> GetRoleAsync(string roleId, CancellationToken cancellationToken = default);
    Task<List<RoleInfo>> GetRolesAsync(CancellationToken cancellationToken = default);
    Task<int> GetRoleCountAsync(CancellationToken cancellationToken = default);
}
