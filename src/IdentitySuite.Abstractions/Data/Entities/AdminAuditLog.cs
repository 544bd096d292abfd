using System;

namespace IdentitySuite.Abstractions.Data.Entities;

/// <summary>
/// Represents an admin portal audit log entry
/// </summary>
public sealed class AdminAuditLog
{
    /// <summary>
    /// Gets the unique key
    /// </summary>
    public long Id { get; init; }

    /// <summary>
    /// Gets the type of event that occurred
    /// </summary>
    public required string EventType { get; init; }

    /// <summary>
    /// Gets the administrator's id who has performed the action
    /// </summary>
    public required string ActorId { get; init; }

    /// <summary>
    /// Gets the administrator's name who has performed the action
    /// </summary>
    public required string ActorName { get; init; }

    /// <summary>
    /// Gets the id of the entity that was acted on
    /// </summary>
    public string? TargetId { get; init; }

    /// <summary>
    /// Gets the name of the entity that was acted on
    /// </summary>
    public string? TargetName { get; init; }

    /// <summary>
    /// Gets the type of the entity that was acted on
    /// </summary>
    public required string TargetType { get; init; }

    /// <summary>
    /// Gets the extra information about the operation (e.g. cloned client id or role name)
    /// </summary>
    public string? Details { get; init; }

    /// <summary>
    /// Gets the date and time when the operation took place
    /// </summary>
    public DateTimeOffset CreatedOn { get; init; } = DateTimeOffset.UtcNow;
}
