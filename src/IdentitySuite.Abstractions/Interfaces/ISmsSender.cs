/*
 * Sends a text message to a phone number asynchronously, with cancellation.
 */
namespace IdentitySuite.Abstractions.Interfaces;

public interface ISmsSender
{
    Task SendAsync(string phoneNumber, string message, CancellationToken cancellationToken = default);
}
