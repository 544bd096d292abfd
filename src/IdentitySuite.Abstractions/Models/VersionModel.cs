/*
 * Maps a payload with camelCase latestVersion and notifications fields; Notifications defaults to
 * an empty list.
 */
using System.Text.Json.Serialization;

namespace IdentitySuite.Abstractions.Models;

public sealed class VersionModel
{
    [JsonPropertyName("latestVersion")]
    public string LatestVersion { get; set; }

    [JsonPropertyName("notifications")]
    public List<NotificationMessage> Notifications { get; set; } = [];
}
