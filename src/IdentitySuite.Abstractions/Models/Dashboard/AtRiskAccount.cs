namespace IdentitySuite.Abstractions.Models.Dashboard;

/// <summary>
/// An account that has recent login failures but is not (yet) locked out.
/// Flagged as "at risk" so administrators can intervene before lockout.
/// </summary>
public sealed class AtRiskAccount
{
    public required string UserId { get; init; }
    public required string UserName { get; init; }

    /// <summary>
    /// Number of login failures within the lookback window.
    /// </summary>
    public required int FailureCount { get; init; }

    /// <summary>
    /// Most recent failed login attempt.
    /// </summary>
    public required DateTimeOffset LastFailureOn { get; init; }
}
