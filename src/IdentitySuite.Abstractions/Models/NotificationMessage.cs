/*
 * Notification whose JSON property names are fixed per property by System.Text.Json attributes.
 */
using System.Text.Json.Serialization;
using IdentitySuite.Abstractions.Enums;

namespace IdentitySuite.Abstractions.Models;

public sealed class NotificationMessage
{
    /// <summary>
    /// Each new instance gets a fresh GUID string and a UTC creation time. Values present in
    /// incoming JSON replace these defaults.
    /// </summary>
    [JsonPropertyName("id")]
    public string Id { get; set; } = Guid.NewGuid().ToString();

    [JsonPropertyName("createdAt")]
    public DateTime CreatedAt { get; set; } = DateTime.UtcNow;

    [JsonPropertyName("title")]
    public String? Title { get; set; }

    [JsonPropertyName("message")]
    public String? Message { get; set; }

    [JsonPropertyName("url")]
    public String? Url { get; set; }

    [JsonPropertyName("urlText")]
    public String? UrlText { get; set; }

    [JsonPropertyName("category")]
    public MessageCategory Category { get; set; }

    [JsonPropertyName("origin")]
    public NotificationOrigin Origin { get; set; }

    /// <summary>
    /// ExpiresAt has no initializer, so it is DateTime.MinValue unless it is set.
    /// </summary>
    [JsonPropertyName("expiresAt")]
    public DateTime ExpiresAt { get; set; }

    /// <summary>
    /// Excluded from JSON, so it stays local and is false after deserialization.
    /// </summary>
    [JsonIgnore]
    public bool IsClosing { get; set; }
}
