using IdentitySuite.Abstractions.Models;

namespace IdentitySuite.Abstractions.Interfaces;

/// <summary>
/// Contract of the message service between remote/local sources and the status bar.
/// </summary>
public interface INotificationService
{
    /// <summary>
    /// Returns all active messages.
    /// </summary>
    Task<List<NotificationMessage>> GetActiveMessagesAsync();

    /// <summary>
    /// Returns active messages filtered by the username's previously dismissed messages.
    /// </summary>
    Task<List<NotificationMessage>> GetActiveMessagesAsync(string username);

    Task AddMessageAsync(NotificationMessage message);

    Task DismissMessageAsync(string messageId);

    /// <summary>
    /// Marks a message as dismissed for a specific user (persistent).
    /// </summary>
    Task DismissMessageAsync(string messageId, string username);

    string LatestVersion { get; }

    string RuntimeVersion { get; }
}
