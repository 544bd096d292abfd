namespace IdentitySuite.Abstractions.Models.Dashboard;

/// <summary>
/// A user account that is currently locked out (max failed attempts reached),
/// with the lock expiration so administrators can see when it releases.
/// </summary>
public sealed class LockedOutAccount
{
    public required string UserId { get; init; }
    public required string UserName { get; init; }
    public string? Email { get; init; }

    /// <summary>
    /// When the lockout period ends and the account becomes usable again.
    /// </summary>
    public required DateTimeOffset LockoutEnd { get; init; }
}
