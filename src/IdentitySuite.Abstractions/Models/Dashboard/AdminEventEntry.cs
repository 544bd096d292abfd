using IdentitySuite.Abstractions.Interfaces;

namespace IdentitySuite.Abstractions.Models.Dashboard;

/// <summary>
/// A single administrative mutation event corresponding to one row in
/// <c>AuditEntry.Events</c>. Mirrors the wire envelope: identity claims,
/// timestamp, message, and the per-event-type payload deserialized into
/// its concrete IAuditDetails implementor.
/// </summary>
public sealed class AdminEventEntry
{
    /// <summary>
    /// Canonical event-type identifier — e.g. "UserCreated.v1".
    /// Matches the <c>$type</c> discriminator inside <see cref="Details"/>.
    /// </summary>
    public required string EventType { get; init; }

    /// <summary>
    /// OpenIddict application id of the admin caller who triggered the event.
    /// Empty when the action originated from a non-application caller (system).
    /// </summary>
    public required string ActorId { get; init; }

    /// <summary>
    /// Display name of the actor — preferred over display_name, falls back to client_id.
    /// </summary>
    public required string ActorName { get; init; }

    /// <summary>
    /// Identifier of the entity mutated by this event. Null for collection-level
    /// events (e.g. RoleCreated carries the role id; a hypothetical RoleListViewed
    /// would carry null).
    /// </summary>
    public string? TargetId { get; init; }

    /// <summary>
    /// Display label of the target when known at event-time — email, role name, etc.
    /// May be null for events where the target was deleted in the same operation.
    /// </summary>
    public string? TargetName { get; init; }

    /// <summary>
    /// Discriminator naming the kind of entity the event targeted — "User", "Role",
    /// "OpenIddictApplication", "OpenIddictAuthorization", "OpenIddictToken*".
    /// </summary>
    public required string TargetType { get; init; }

    /// <summary>
    /// Strongly-typed payload deserialized from the embedded JSON. Consumers can
    /// pattern-match against the concrete event types declared in
    /// IdentitySuite.Abstractions.Events.
    /// </summary>
    public IAuditDetails? Details { get; init; }

    /// <summary>
    /// Point in time the event was observed by the audit listener.
    /// </summary>
    public required DateTimeOffset OccurredOn { get; init; }
}
