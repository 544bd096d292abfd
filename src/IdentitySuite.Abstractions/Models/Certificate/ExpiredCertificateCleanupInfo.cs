namespace IdentitySuite.Abstractions.Models.Certificate;

// Named by ICertificateProvider; nothing here reads its members.
public sealed class ExpiredCertificateCleanupInfo;
