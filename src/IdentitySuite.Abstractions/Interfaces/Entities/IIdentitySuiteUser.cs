/*
 * Describes a user account: the usual Identity fields for name, email, stamps, phone, two-factor
 * and lockout state, plus first and last name, an InternalPassword value and creation and update
 * times.
 */
namespace IdentitySuite.Abstractions.Interfaces.Entities;

public interface IIdentitySuiteUser
{
    string? UserName { get; set; }
    string? NormalizedUserName { get; set; }
    string? Email { get; set; }
    string? NormalizedEmail { get; set; }
    bool EmailConfirmed { get; set; }
    string? SecurityStamp { get; set; }
    string? ConcurrencyStamp { get; set; }
    string? PhoneNumber { get; set; }
    bool PhoneNumberConfirmed { get; set; }
    bool TwoFactorEnabled { get; set; }
    DateTimeOffset? LockoutEnd { get; set; }
    bool LockoutEnabled { get; set; }
    int AccessFailedCount { get; set; }
    string? FirstName { get; set; }
    string? LastName { get; set; }
    DateTimeOffset CreatedOn { get; set; }
    DateTimeOffset LastUpdated { get; set; }
    string? InternalPassword { get; set; }

    /// <summary>
    /// No Id property is declared, so this is the only way to read the key, and it comes back as a
    /// string.
    /// </summary>
    string GetUserId();
}
