/*
 * Holds a license validation result; type byte, expiry and message use fixed JSON names, while
 * SoftExpiry, MaxClients and MaxUsers never appear in JSON.
 */
using System.Text.Json.Serialization;

namespace IdentitySuite.Abstractions.Models;

public sealed class ValidationModel
{
    public ValidationModel(byte validationType, string? message = null)
    {
        ValidationType = validationType;
        Message = message;
    }

    [JsonPropertyName("licenseType")]
    public byte ValidationType { get; init; }

    /// <summary>
    /// Not set by the constructor; left unset it is DateTime.MinValue.
    /// </summary>
    [JsonPropertyName("expiry")]
    public DateTime Expiry { get; init; }

    [JsonPropertyName("message")]
    public string? Message { get; init; }

    [JsonIgnore]
    public DateTime? SoftExpiry { get; init; }

    [JsonIgnore]
    public int? MaxClients { get; init; }

    [JsonIgnore]
    public int? MaxUsers { get; init; }
}
