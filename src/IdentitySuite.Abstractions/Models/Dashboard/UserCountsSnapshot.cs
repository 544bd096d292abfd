namespace IdentitySuite.Abstractions.Models.Dashboard;

/// <summary>
/// User-scoped counts surfaced on the dashboard KPI row. Produced by
/// <c>IIdentityDashboardService.GetUserCountsAsync</c>.
/// </summary>
public sealed class UserCountsSnapshot
{
    /// <summary>
    /// Total number of users in the tenant.
    /// </summary>
    public int Total { get; init; }

    /// <summary>
    /// Number of users currently locked out (max failed attempts reached).
    /// </summary>
    public int LockedOut { get; init; }

    /// <summary>
    /// Number of users who have not confirmed their email yet.
    /// </summary>
    public int Unconfirmed { get; init; }
}
