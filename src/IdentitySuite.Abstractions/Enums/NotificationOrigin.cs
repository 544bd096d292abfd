/*
 * Marks a notification as Local (0) or Remote (1).
 */
namespace IdentitySuite.Abstractions.Enums;

public enum NotificationOrigin
{
    Local = 0,
    Remote = 1
}
