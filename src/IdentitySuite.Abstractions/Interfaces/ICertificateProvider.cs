using IdentitySuite.Abstractions.Enums;
using IdentitySuite.Abstractions.Models.Certificate;
using IdentitySuite.Abstractions.Models.Options;
using System.Security.Cryptography.X509Certificates;

namespace IdentitySuite.Abstractions.Interfaces;

public interface ICertificateProvider
{
    VaultProvider ProviderType { get; }

    /// <summary>
    /// Validates provider-specific connection settings before any certificate action.
    /// </summary>
    ProviderValidationResult ValidateConnection();

    X509Certificate2 RotateCertificate(CertificateType type, CertificateConfig config, string password);
    X509Certificate2 LoadActiveStoreCertificate(CertificateConfig config);
    X509Certificate2 LoadActiveFileCertificate(CertificateType type, string password);
    void GenerateBuiltinCertificate(CertificateType type, string password, int validityDays);
    IReadOnlyList<X509Certificate2> LoadExpiredCertificates(
        CertificateType type,
        CertificatesConfig config,
        string password,
        TimeSpan refreshTokenLifetime);
    void ArchiveExpiredCertificate(CertificateType type, X509Certificate2 certificate, DateTimeOffset rotatedAt);
    bool HasNewCustomCertificate(CertificateType type);
    IReadOnlyList<ExpiredCertificateCleanupInfo> GetExpiredCertificatesForCleanup(TimeSpan refreshTokenLifetime);
    void ArchiveExpiredCertificateToBackup(CertificateType type, string expiredFileName);
    void CleanupOldBackups(int maxRetainedCount);
    void MigrateFrom(CertificateMigrationData sourceCertificates);

    /// <summary>
    /// Indica se o cofre esta disponivel. Cofres gerenciados (AWS/HashiCorp) sempre
    /// retornam <c>true</c>; providers locais (FileSystem) podem retornar <c>false</c>
    /// quando o arquivo de estado foi apagado por fora.
    /// </summary>
    bool IsAvailable();

    /// <summary>
    /// Metadados do certificado ativo (subject/dates) sem extrair a chave privada.
    /// Cofres gerenciados (AWS/HashiCorp) retornam metadados via cache quando possivel.
    /// </summary>
    CertificateMetadata GetActiveCertificateMetadata(CertificateType type, CertificateConfig config, string password);

    /// <summary>
    /// Metadados dos certificados expirados ainda em periodo de validacao.
    /// </summary>
    IReadOnlyList<ExpiredCertificateMetadata> GetExpiredCertificatesMetadata(
        CertificateType type,
        CertificatesConfig config,
        string password,
        TimeSpan refreshTokenLifetime);
}
