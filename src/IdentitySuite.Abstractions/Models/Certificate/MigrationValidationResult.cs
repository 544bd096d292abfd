namespace IdentitySuite.Abstractions.Models.Certificate;

// Named by IMigrationService; nothing here reads its members.
public sealed class MigrationValidationResult;
