using IdentitySuite.Abstractions.Interfaces.Entities;

using Microsoft.AspNetCore.Identity;

namespace IdentitySuite.Abstractions.Data.Entities;

/// <summary>
/// Represents the default association between user and role
/// </summary>
public class IdentitySuiteUserRole<TKey> : IdentityUserRole<TKey>, IIdentitySuiteUserRole
    where TKey : IEquatable<TKey>
{
    #region Navigation Properties

    /// <summary>
    /// Gets or sets the IdentitySuiteUser navigation property
    /// </summary>
    public IdentitySuiteUser<TKey>? User { get; set; }

    /// <summary>
    /// Gets or sets the IdentitySuiteRole navigation property
    /// </summary>
    public IdentitySuiteRole<TKey>? Role { get; set; }

    /// <inheritdoc/>
    IIdentitySuiteUser? IIdentitySuiteUserRole.User
    { get => User; set => User = (IdentitySuiteUser<TKey>?)value; }

    /// <inheritdoc/>
    IIdentitySuiteRole? IIdentitySuiteUserRole.Role
    { get => Role; set => Role = (IdentitySuiteRole<TKey>?)value; }

    #endregion Navigation Properties
}
