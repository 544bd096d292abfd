namespace IdentitySuite.Abstractions.Models.Certificate;

// Named by ICertificateProvider and IMigrationService; nothing here reads their members.
public sealed class ProviderValidationResult;

public sealed class ExpiredCertificateCleanupInfo;

public sealed class MigrationValidationResult;

public sealed class MigrationResult;
