using IdentitySuite.Abstractions.Interfaces;

namespace IdentitySuite.Abstractions.Models.Audit;

/// <summary>
/// An administration event, written as one AdminAuditLog row.
/// </summary>
public sealed class AdminAuditEvent
{
    public required string EventType { get; init; }
    public required string ActorId { get; init; }
    public required string ActorName { get; init; }
    public string? TargetId { get; init; }
    public string? TargetName { get; init; }
    public required string TargetType { get; init; }
    public IAuditDetails? Details { get; init; }
    public DateTimeOffset OccurredOn { get; init; } = DateTimeOffset.UtcNow;
}
