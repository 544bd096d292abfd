namespace IdentitySuite.Abstractions.Models.Dashboard;

/// <summary>
/// Lean DTO for querying currently locked-out users. Used by
/// IIdentityDashboardService to project LockoutEnd alongside the
/// identity-display columns.
/// </summary>
public sealed class LockedOutUserProjection
{
    public required string Id { get; init; }
    public string? UserName { get; init; }
    public string? Email { get; init; }
    public required DateTimeOffset LockoutEnd { get; init; }
}
