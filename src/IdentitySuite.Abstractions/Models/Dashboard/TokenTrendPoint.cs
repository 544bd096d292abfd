/*
 * Hourly token bucket; Issued and Revoked counts default to zero.
 */
namespace IdentitySuite.Abstractions.Models.Dashboard;

public sealed class TokenTrendPoint
{
    public required DateTimeOffset Hour { get; init; }

    public int Issued { get; init; }

    public int Revoked { get; init; }
}
