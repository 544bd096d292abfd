/*
 * Marks entities with creation and last-update times, the same two properties IIdentitySuiteUser
 * declares.
 */
namespace IdentitySuite.Abstractions.Interfaces.Entities;

public interface ITimestampEntity
{
    DateTimeOffset CreatedOn { get; set; }
    DateTimeOffset LastUpdated { get; set; }
}
