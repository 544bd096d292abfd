using IdentitySuite.Abstractions.Interfaces;
using IdentitySuite.Abstractions.Models.Audit;

namespace IdentitySuite.Core.Services;

/// <summary>
/// Hands each audit event to the <see cref="AuditChannel"/> and returns at once.
/// </summary>
public sealed class AuditService(AuditChannel channel) : IAuditService
{
    public void Track(SecurityAuditEvent auditEvent) => channel.Writer.TryWrite(auditEvent);

    public void Track(AdminAuditEvent auditEvent) => channel.Writer.TryWrite(auditEvent);
}
