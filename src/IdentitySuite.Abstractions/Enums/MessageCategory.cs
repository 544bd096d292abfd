/*
 * Notification message categories numbered 0 to 3; Notification is default.
 */
namespace IdentitySuite.Abstractions.Enums;

public enum MessageCategory
{
    Notification = 0,
    Commercial = 1,
    Warning = 2,
    Error = 3
}
