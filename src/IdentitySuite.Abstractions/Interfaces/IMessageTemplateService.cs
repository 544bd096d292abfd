/*
 * Manages message templates looked up by an optional client id, a message type and a language
 * code, with create, update, upsert and delete by integer id.
 */
using IdentitySuite.Abstractions.Data.Entities;

namespace IdentitySuite.Abstractions.Interfaces;

public interface IMessageTemplateService
{
    /// <summary>
    /// Returns only a template's HTML, or null, for the same three keys.
    /// </summary>
    Task<string?> GetMessageHtmlAsync(string? clientId, string messageType, string languageCode);

    Task<MessageTemplate?> GetMessageAsync(string? clientId, string messageType, string languageCode);
    Task<List<MessageTemplate>> GetMessagesAsync(string? clientId);
    Task<MessageTemplate> CreateMessageAsync(MessageTemplate message);
    Task<MessageTemplate> UpdateMessageAsync(MessageTemplate message);
    Task<MessageTemplate> CreateOrUpdateMessageAsync(MessageTemplate message);
    Task<bool> DeleteMessageAsync(int id);
}
