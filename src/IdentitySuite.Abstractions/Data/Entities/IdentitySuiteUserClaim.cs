using IdentitySuite.Abstractions.Interfaces.Entities;

using Microsoft.AspNetCore.Identity;

namespace IdentitySuite.Abstractions.Data.Entities;

/// <summary>
/// Represents a claim that a user possesses
/// </summary>
public class IdentitySuiteUserClaim<TKey> : IdentityUserClaim<TKey>, ITimestampEntity
    where TKey : IEquatable<TKey>
{
    /// <inheritdoc/>
    public DateTimeOffset CreatedOn { get; set; }

    /// <inheritdoc/>
    public DateTimeOffset LastUpdated { get; set; }
}
