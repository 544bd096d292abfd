/*
 * Stores dismissals per username, loading them as a string-to-DateTime map.
 */
namespace IdentitySuite.Abstractions.Interfaces;

public interface IDismissalStore
{
    Task<Dictionary<string, DateTime>> LoadDismissalsAsync(string username);
    Task SaveDismissalAsync(string username, string messageId);
    Task<bool> IsDismissedAsync(string username, string messageId);
}
