/*
 * Turns audit detail objects into JSON and back, so they can be stored as text and read later as
 * typed objects. Serialize writes the object's runtime type, so properties of the concrete class
 * are included and not only those of IAuditDetails. Deserialize uses the event type name to pick
 * that concrete class again. Both directions share Helper.JsonOptions, so naming and formatting
 * stay the same on a round trip.
 */
using IdentitySuite.Abstractions.Interfaces;
using IdentitySuite.Abstractions.Models.Audit;
using System.Text.Json;

namespace IdentitySuite.Core.Helpers;

/// <summary>
/// Serializes audit details to JSON and deserializes audit details JSON back into typed objects.
/// </summary>
public static class AuditDetailsSerializer
{
    /// <summary>
    /// Serializes an audit details object to JSON.
    /// </summary>
    public static string? Serialize(IAuditDetails? details)
        => details is null
            ? null
            : JsonSerializer.Serialize(details, details.GetType(), Helper.JsonOptions);

    /// <summary>
    /// Deserializes an audit details JSON string into the correct typed object based on the event type.
    /// Returns null if deserialization fails or the event type has no associated structure.
    /// </summary>
    public static IAuditDetails? Deserialize(string eventType, string? json)
    {
        // A null or empty JSON string or event type returns null before any parsing is tried.
        if (string.IsNullOrEmpty(json) || string.IsNullOrEmpty(eventType))
            return null;

        // Malformed JSON, such as a truncated object, makes JsonSerializer throw. The catch below
        // turns that into null.
        try
        {
            // Event types are matched by exact, case-sensitive comparison with the AuditEventTypes
            // member names. For example, "UserRoleAssigned" yields RolesAuditDetails, but
            // "userroleassigned" falls to the default arm. A new event type with details needs its
            // own arm here, or its details read back as null.
            return eventType switch
            {
                nameof(AuditEventTypes.UserClaimAdded) or
                nameof(AuditEventTypes.UserClaimRemoved)
                    => JsonSerializer.Deserialize<ClaimsAuditDetails>(json, Helper.JsonOptions),

                nameof(AuditEventTypes.UserRoleAssigned) or
                nameof(AuditEventTypes.UserRoleRemoved)
                    => JsonSerializer.Deserialize<RolesAuditDetails>(json, Helper.JsonOptions),

                nameof(AuditEventTypes.UserUpdated)
                    => JsonSerializer.Deserialize<UserUpdatedAuditDetails>(json, Helper.JsonOptions),

                nameof(AuditEventTypes.UserEmailChanged)
                    => JsonSerializer.Deserialize<EmailChangedAuditDetails>(json, Helper.JsonOptions),

                nameof(AuditEventTypes.UserUnlocked) or
                nameof(AuditEventTypes.UserLockedOut)
                    => JsonSerializer.Deserialize<LockoutAuditDetails>(json, Helper.JsonOptions),

                nameof(AuditEventTypes.RoleClaimAdded) or
                nameof(AuditEventTypes.RoleClaimRemoved)
                    => JsonSerializer.Deserialize<RoleClaimAuditDetails>(json, Helper.JsonOptions),

                nameof(AuditEventTypes.ClientCloned) or
                nameof(AuditEventTypes.ClientCreated) or
                nameof(AuditEventTypes.ClientUpdated) or
                nameof(AuditEventTypes.ClientDeleted)
                    => JsonSerializer.Deserialize<ClientAuditDetails>(json, Helper.JsonOptions),

                nameof(AuditEventTypes.ApiScopeCreated) or
                nameof(AuditEventTypes.ApiScopeUpdated) or
                nameof(AuditEventTypes.ApiScopeDeleted)
                    => JsonSerializer.Deserialize<ApiScopeAuditDetails>(json, Helper.JsonOptions),

                nameof(AuditEventTypes.ApiResourceCreated) or
                nameof(AuditEventTypes.ApiResourceUpdated) or
                nameof(AuditEventTypes.ApiResourceDeleted) or
                nameof(AuditEventTypes.ApiResourceCloned)
                    => JsonSerializer.Deserialize<ApiResourceAuditDetails>(json, Helper.JsonOptions),

                _ => null
            };
        }
        catch
        {
            // Callers get null both for unknown event types and for unparseable JSON, and cannot
            // tell the two apart.
            return null;
        }
    }
}
