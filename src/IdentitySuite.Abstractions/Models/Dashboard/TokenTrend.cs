namespace IdentitySuite.Abstractions.Models.Dashboard;

/// <summary>
/// OpenIddict token issuance and revocation volume over a configurable lookback
/// window, bucketed by hour.
/// </summary>
public sealed class TokenTrend
{
    public IReadOnlyList<TokenTrendPoint> Points { get; init; } = [];

    /// <summary>
    /// Total tokens issued across the entire window — headline KPI.
    /// </summary>
    public int TotalIssued { get; init; }

    /// <summary>
    /// Total tokens revoked across the entire window — headline KPI.
    /// </summary>
    public int TotalRevoked { get; init; }
}
