/*
 * Pairs one user with one role; neither property is nullable.
 */
namespace IdentitySuite.Abstractions.Interfaces.Entities;

public interface IIdentitySuiteUserRole
{
    IIdentitySuiteUser User { get; set; }
    IIdentitySuiteRole Role { get; set; }
}
