using IdentitySuite.Abstractions.Models.Audit;

namespace IdentitySuite.Abstractions.Interfaces;

/// <summary>
/// Fire-and-forget audit logger.
/// </summary>
public interface IAuditService
{
    /// <summary>
    /// Enqueues a security event (login, token, 2FA…).
    /// </summary>
    void Track(SecurityAuditEvent auditEvent);

    /// <summary>
    /// Enqueues an administration event.
    /// </summary>
    void Track(AdminAuditEvent auditEvent);
}
