/*
 * Protection for file-system storage: None is 0, Encrypted is 1.
 */
namespace IdentitySuite.Abstractions.Enums;

public enum FileSystemProtectionMode
{
    None = 0,
    Encrypted = 1
}
