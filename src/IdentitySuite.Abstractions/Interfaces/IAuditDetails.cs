namespace IdentitySuite.Abstractions.Interfaces;

/// <summary>
/// Marker for the typed payload of an audit event, stored as JSON beside the event.
/// </summary>
public interface IAuditDetails;
