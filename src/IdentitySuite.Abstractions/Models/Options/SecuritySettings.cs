using IdentitySuite.Abstractions.Enums;

using System.Security.Cryptography.X509Certificates;

namespace IdentitySuite.Abstractions.Models.Options;

/// <summary>
/// Represents security settings for the application, including key management and token encryption options.
/// </summary>
/// <remarks>Use this class to configure security-related features such as Data Protection API key storage, token
/// encryption, and certificate management. These settings are typically used during application startup to control how
/// cryptographic operations and key storage are handled.</remarks>
public class SecuritySettings
{
    /// <summary>
    /// Use of Data Protection API
    /// </summary>   
    public bool UseDataProtection { get; set; } = true;

    /// <summary>
    /// Gets or sets a value indicating whether access tokens are encrypted in addition to being signed.
    /// Set to true (default) for blind audiences (public SPA, mobile apps, partner APIs) that cannot
    /// verify the access token signature — encryption ensures tokens are opaque to unauthorized parties.
    /// Set to false only when all relying parties can verify the certificate thumbprint (kid header).
    /// Requires ApiProperties.RequireSigningKey = false when disabled.
    /// </summary>
    public bool EnableAccessTokenEncryption { get; set; } = true;

    /// <summary>
    /// Certificate configuration for PKI-based token signing and encryption.
    /// Controls automatic key generation, rotation, and PFX certificate loading.
    /// </summary>
    public CertificatesConfig Certificates { get; set; } = new();
}

public class CertificatesConfig
{

    /// <summary>
    /// Certificate lifecycle management mode.
    /// - Auto: System generates and rotates certificates automatically
    /// - Manual: Administrator manages certificate lifecycle manually
    /// </summary>
    public CertificateMode Mode { get; set; } = CertificateMode.Builtin;

    /// <summary>
    /// Certificate Signing configuration
    /// </summary>
    public CertificateConfig Signing { get; set; } = new();

    /// <summary>
    /// Certificate Encrypting configuration
    /// </summary>
    public CertificateConfig Encryption { get; set; } = new();

    public List<ExpiredCertificateConfig> ExpiredCertificates { get; set; } = new();

    /// <summary>
    /// Number of days before certificate expiry that triggers the CertificateExpiringJob email alert.
    /// Defaults to 7 days. Must be greater than 0.
    /// </summary>
    public int CertificateExpiryAlertThresholdDays { get; set; } = 7;

    /// <summary>
    /// Email address to notify when certificates are rotated in Auto mode.
    /// </summary>
    public string? NotifyEmail { get; set; }

}

public class BaseCertificateConfig
{
    /// <summary>
    /// Where to retrieve the certificate from.
    /// - KeyVault: Azure Key Vault (recommended for cloud deployments)
    /// - WindowsStore: Windows Certificate Store (for on-premise Windows servers)
    /// - File: PFX file on disk (development/testing only, not recommended for production)
    /// </summary>
    public CertificateSource Source { get; set; } = CertificateSource.FileSystem;

    /// <summary>
    ///  Certificate thumbprint (SHA-1 hash) for identification.
    ///  Required when Source = WindowsStore or KeyVault.
    ///  Format: Hexadecimal string, e.g., "ABCDEF1234567890ABCDEF1234567890ABCDEF12"
    /// </summary>
    public string Thumbprint { get; set; } = string.Empty;

    /// <summary>
    /// Windows Certificate Store location (only for WindowsStore source).
    /// - CurrentUser: Certificates for current user account
    /// - LocalMachine: Certificates for all users on the machine (recommended)
    /// </summary>
    public StoreLocation StoreLocation { get; set; } = StoreLocation.CurrentUser;

    /// <summary>
    /// Windows Certificate Store name (only for WindowsStore source).
    /// Common values: "My" (personal certificates), "Root", "CA"
    /// </summary>
    public StoreName StoreName { get; set; } = StoreName.My;

}

public class CertificateConfig : BaseCertificateConfig
{
    /// <summary>
    /// Forces certificate generation.
    /// Only works in Auto mode.
    /// </summary>
    public bool ForceRotation { get; set; } = false;
}

/// <summary>
/// Metadata for certificates that have been rotated but remain valid for validation during grace periods.
/// Used by OpenIddictConfigurationProvider to include expired certificates in the keyset for verifying
/// tokens that were issued with the old certificate before rotation.
/// </summary>
public class ExpiredCertificateConfig : BaseCertificateConfig
{
    public CertificateType Type { get; set; } = CertificateType.Signing;
    /// <summary>
    /// The date and time when this certificate's grace period ends.
    /// After this date, the certificate is no longer included in validation keysets
    /// and can be safely removed. Tokens issued with this certificate will fail validation.
    /// </summary>
    public required DateTimeOffset GracePeriodEnd { get; set; }

    /// <summary>
    /// The date and time when this certificate was rotated (replaced by a new certificate).
    /// Used to determine certificate age and for audit/troubleshooting purposes.
    /// </summary>
    public required DateTimeOffset RotatedAt { get; set; }

    /// <summary>
    /// The reason this certificate was rotated (Scheduled, Emergency, or Manual).
    /// Helps operators understand why certificates are changing and when immediate rotation occurred.
    /// </summary>
    public RotationReason RotationReason { get; set; } = RotationReason.Automatic;
}
