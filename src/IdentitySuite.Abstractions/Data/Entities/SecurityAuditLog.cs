using System;

namespace IdentitySuite.Abstractions.Data.Entities;

/// <summary>
/// Represents a security audit log entry
/// </summary>
public sealed class SecurityAuditLog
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
    /// Gets the user id that was involved in the security system
    /// </summary>
    public string? UserId { get; init; }

    /// <summary>
    /// Gets the username that was involved in the security system
    /// </summary>
    public string? UserName { get; init; }

    /// <summary>
    /// Gets the client id that was involved in the security system
    /// </summary>
    public string? ClientId { get; init; }

    /// <summary>
    /// Gets the success state 
    /// </summary>
    public required bool Success { get; init; }

    /// <summary>
    /// Gets the failure reason 
    /// </summary>
    public string? FailureReason { get; init; }

    /// <summary>
    /// Gets the ip address of the originating user
    /// </summary>
    public string? IpAddress { get; init; }

    /// <summary>
    /// Gets the date
    /// </summary>
    public DateTimeOffset CreatedOn { get; init; } = DateTimeOffset.UtcNow;
}
