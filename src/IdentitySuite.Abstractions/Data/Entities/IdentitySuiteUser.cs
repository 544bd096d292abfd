using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

using IdentitySuite.Abstractions.Interfaces.Entities;

using Microsoft.AspNetCore.Identity;

namespace IdentitySuite.Abstractions.Data.Entities;

/// <summary>
/// Represents the application user entity that is used by the server
/// </summary>
public abstract class IdentitySuiteUser<TKey> : IdentityUser<TKey>, IIdentitySuiteUser, ITimestampEntity
    where TKey : IEquatable<TKey>
{
    #region Profile Properties

    /// <summary>
    /// Gets or sets the firstname
    /// </summary>
    [PersonalData]
    [ProtectedPersonalData]
    [StringLength(256)]
    public string? FirstName { get; set; }

    /// <summary>
    /// Gets or sets the lastname
    /// </summary>
    [PersonalData]
    [ProtectedPersonalData]
    [StringLength(256)]
    public string? LastName { get; set; }

    /// <summary>
    /// Gets or sets the date when the user created
    /// </summary>
    public DateTimeOffset CreatedOn { get; set; }

    /// <summary>
    /// Gets or sets the date when the user updated
    /// </summary>
    public DateTimeOffset LastUpdated { get; set; }

    #endregion Profile Properties

    #region Complex Properties

    /// <summary>
    /// Gets or sets the internal password based on the stored password hash
    /// </summary>
    /// <remarks>
    /// Because the existing password is hashed, we don't know which was the real password. This property enables us to setup an internal private
    /// password to use in authentication scheme
    /// </remarks>
    [NotMapped]
    public string? InternalPassword { get; set; }

    #endregion Complex Properties

    #region Navigation Properties

    /// <summary>
    /// Gets or sets the UserRole collection
    /// </summary>
    public ICollection<IdentitySuiteRole<TKey>>? Roles { get; set; } = [];

    /// <summary>
    /// Gets or sets the DefaultIdentitySuiteUserClaim collection
    /// </summary>
    public ICollection<IdentitySuiteUserClaim<TKey>>? Claims { get; set; } = [];

    /// <summary>
    /// Gets or sets the DefaultIdentitySuiteUserLogin collection
    /// </summary>
    public ICollection<IdentitySuiteUserLogin<TKey>>? Logins { get; set; } = [];

    #endregion Navigation Properties

    /// <inheritdoc/>
    public string GetUserId() => Id?.ToString() ?? "";
}
