/*
 * Backends a vault can be; FileSystem is the zero default.
 */
namespace IdentitySuite.Abstractions.Enums;

public enum VaultProvider
{
    FileSystem,
    AzureKeyVault,
    AwsSecretsManager,
    HashiCorpVault
}
