using IdentitySuite.Abstractions.Interfaces.Entities;

using Microsoft.AspNetCore.Identity;

namespace IdentitySuite.Abstractions.Data.Entities;

/// <summary>
/// Represents a claim that is granted to the members of a role used internally by the server
/// </summary>
public class IdentitySuiteRoleClaim<TKey> : IdentityRoleClaim<TKey>, ITimestampEntity
    where TKey : IEquatable<TKey>
{
    /// <inheritdoc/>
    public DateTimeOffset CreatedOn { get; set; }

    /// <inheritdoc/>
    public DateTimeOffset LastUpdated { get; set; }
}
