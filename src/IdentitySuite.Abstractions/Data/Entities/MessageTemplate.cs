using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

using Microsoft.EntityFrameworkCore;

namespace IdentitySuite.Abstractions.Data.Entities;

/// <summary>
/// Represents a message (email, sms etc) to send to the user
/// </summary>
[Table("MessageTemplates", Schema = "IdentitySuite")]
[Index(nameof(ClientId), nameof(MessageType), nameof(LanguageCode), IsUnique = true)]
public sealed class MessageTemplate
{
    /// <summary>
    /// Gets or sets the unique key
    /// </summary>
    [Key]
    [DatabaseGenerated(DatabaseGeneratedOption.Identity)]
    public int Id { get; set; }

    /// <summary>
    /// Gets or sets the client id (null if default provider message)
    /// </summary>
    [MaxLength(100)]
    public string? ClientId { get; set; }

    /// <summary>
    /// Gets or sets the message type e.g. confirm email
    /// </summary>
    [MaxLength(100)]
    public string? MessageType { get; set; }

    /// <summary>
    /// Gets or sets the two/four letter ISO language code of the message e.g. "en"
    /// </summary>
    [MaxLength(10)]
    public string? LanguageCode { get; set; }

    /// <summary>
    /// Gets or sets the message html
    /// </summary>
    public string? MessageHtml { get; set; }

    /// <summary>
    /// Gets or sets the message code
    /// </summary>
    public string? MessageCode { get; set; }

    /// <summary>
    /// Clones the current message
    /// </summary>
    /// <returns>An new <see cref="MessageTemplate"/> instance</returns>
    public MessageTemplate Clone() => new()
    {
        ClientId = ClientId,
        MessageType = MessageType,
        LanguageCode = LanguageCode,
        MessageHtml = MessageHtml,
        MessageCode = MessageCode,
    };
}
