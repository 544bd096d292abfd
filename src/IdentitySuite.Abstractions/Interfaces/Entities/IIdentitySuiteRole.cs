/*
 * Role contract with names, a concurrency stamp and creation and update times; GetRoleId may
 * return null.
 */
namespace IdentitySuite.Abstractions.Interfaces.Entities;

public interface IIdentitySuiteRole
{
    string Name { get; set; }
    string NormalizedName { get; set; }
    string ConcurrencyStamp { get; set; }
    DateTimeOffset CreatedOn { get; set; }
    DateTimeOffset LastUpdated { get; set; }
    string? GetRoleId();
}
