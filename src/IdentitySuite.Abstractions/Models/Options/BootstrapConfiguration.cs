using IdentitySuite.Abstractions.Enums;

namespace IdentitySuite.Abstractions.Models.Options;

/// <summary>
/// Bootstrap configuration loaded from bootstrap.json file.
/// This file contains ONLY vault connection configuration.
/// Actual secrets are stored in the vault, not in bootstrap.json.
/// </summary>
public class BootstrapConfiguration
{
    /// <summary>
    /// Vault provider type: FileSystem, AzureKeyVault, AwsSecretsManager, or HashiCorpVault.
    /// </summary>
    public VaultProvider Provider { get; set; }

    /// <summary>
    /// Behaviour from fallback if vault is configured, but secrets can't be retrieved.
    /// </summary>
    public FallbackMode FallbackMode { get; set; } = FallbackMode.VaultPreferred;

    /// <summary>
    /// FileSystem provider configuration.
    /// </summary>
    public FileSystemBootstrapConfig? FileSystem { get; set; }

    /// <summary>
    /// Azure Key Vault configuration.
    /// </summary>
    public AzureKeyVaultBootstrapConfig? AzureKeyVault { get; set; }

    /// <summary>
    /// AWS Secrets Manager configuration.
    /// </summary>
    public AwsSecretsManagerBootstrapConfig? AwsSecretsManager { get; set; }

    /// <summary>
    /// HashiCorp Vault configuration.
    /// </summary>
    public HashiCorpVaultBootstrapConfig? HashiCorpVault { get; set; }
}

/// <summary>
/// FileSystem provider bootstrap configuration.
/// No additional connection details needed - all secrets stored locally.
/// </summary>
public class FileSystemBootstrapConfig
{
    /// <summary>
    /// File system protection mode: DPAPI (Windows only), Encrypted (cross-platform), or PlainText (dev only).
    /// </summary>
    public FileSystemProtectionMode ProtectionMode { get; set; } = FileSystemProtectionMode.Encrypted;
}

/// <summary>
/// Azure Key Vault bootstrap configuration.
/// Contains minimal information needed to connect to Key Vault.
/// </summary>
public class AzureKeyVaultBootstrapConfig
{
    /// <summary>
    /// Azure Key Vault URL (e.g., https://myvault.vault.azure.net/).
    /// </summary>
    public required string KeyVaultUrl { get; set; }

    /// <summary>
    /// Authentication method to use when connecting to Key Vault.
    /// </summary>
    public AzureAuthMethod AuthenticationMethod { get; set; }
}

/// <summary>
/// AWS Secrets Manager bootstrap configuration.
/// Contains minimal information needed to connect to Secrets Manager.
/// </summary>
public class AwsSecretsManagerBootstrapConfig
{
    /// <summary>
    /// AWS region (e.g., us-east-1, eu-west-1).
    /// </summary>
    public required string Region { get; set; }

    /// <summary>
    /// Authentication method to use when connecting to Secrets Manager.
    /// </summary>
    public AwsAuthMethod AuthenticationMethod { get; set; }

    /// <summary>
    /// Secret prefix to namespace IdentitySuite secrets (default: "identitysuite").
    /// Secrets will be stored as: {Prefix}/{SecretName}
    /// </summary>
    public string SecretPrefix { get; set; } = "identitysuite";
}

/// <summary>
/// HashiCorp Vault bootstrap configuration.
/// Contains minimal information needed to connect to Vault.
/// </summary>
public class HashiCorpVaultBootstrapConfig
{
    /// <summary>
    /// HashiCorp Vault server address (e.g., https://vault.example:8200).
    /// </summary>
    public required string Address { get; set; }

    /// <summary>
    /// Authentication method to use when connecting to Vault.
    /// </summary>
    public HashiCorpAuthMethod AuthenticationMethod { get; set; }

    /// <summary>
    /// Secret engine mount point (default: "secret").
    /// This is where IdentitySuite secrets are stored in Vault.
    /// </summary>
    public string MountPoint { get; set; } = "secret";
}
