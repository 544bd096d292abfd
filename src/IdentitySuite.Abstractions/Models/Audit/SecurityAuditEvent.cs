namespace IdentitySuite.Abstractions.Models.Audit;

/// <summary>
/// A security event (login, token, 2FA…), written as one SecurityAuditLog row.
/// </summary>
public sealed class SecurityAuditEvent
{
    public required string EventType { get; init; }
    public string? UserId { get; init; }
    public string? UserName { get; init; }
    public string? ClientId { get; init; }
    public required bool Success { get; init; }
    public string? FailureReason { get; init; }
    public string? IpAddress { get; init; }
    public DateTimeOffset OccurredOn { get; init; } = DateTimeOffset.UtcNow;
}
