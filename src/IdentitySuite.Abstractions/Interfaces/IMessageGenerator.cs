using IdentitySuite.Abstractions.Models;

namespace IdentitySuite.Abstractions.Interfaces;

/// <summary>
/// Generates local/static notification messages.
/// </summary>
public interface IMessageGenerator
{
    /// <summary>
    /// Produces local notification messages based on the current product state (version, license).
    /// </summary>
    Task<IEnumerable<NotificationMessage>> GenerateAsync();
}
