/*
 * Notification queue: Add and Remove return a bool, GetAll returns a list, and listeners can
 * subscribe to the Changed event.
 */
using IdentitySuite.Abstractions.Models;

namespace IdentitySuite.Abstractions.Interfaces;

/// <summary>
/// Queue for notification messages.
/// </summary>
public interface IMessageQueue
{
    bool Add(NotificationMessage message);
    bool Remove(string messageId);
    List<NotificationMessage> GetAll();
    void Clear();
    event Action? Changed;
}
