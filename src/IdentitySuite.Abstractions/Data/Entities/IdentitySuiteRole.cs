using IdentitySuite.Abstractions.Interfaces.Entities;

using Microsoft.AspNetCore.Identity;

namespace IdentitySuite.Abstractions.Data.Entities;

/// <summary>
/// Represents the default role used by the system
/// </summary>
public abstract class IdentitySuiteRole<TKey> : IdentityRole<TKey>, IIdentitySuiteRole, ITimestampEntity
    where TKey : IEquatable<TKey>
{
    #region Navigation Properties

    /// <summary>
    /// Gets or sets the user collection
    /// </summary>
    public ICollection<IdentitySuiteUser<TKey>>? Users { get; set; }

    /// <summary>
    /// Gets or sets the DefaultIdentitySuiteRoleClaim collection
    /// </summary>
    public ICollection<IdentitySuiteRoleClaim<TKey>>? Claims { get; set; }

    #endregion Navigation Properties

    /// <inheritdoc cref="IIdentitySuiteRole.GetRoleId"/>
    public string GetRoleId() => Id?.ToString() ?? "";

    /// <inheritdoc/>
    public DateTimeOffset CreatedOn { get; set; }

    /// <inheritdoc/>
    public DateTimeOffset LastUpdated { get; set; }
}
