/*
 * Three enums list authentication methods per provider; two of them have a single member.
 */
namespace IdentitySuite.Abstractions.Models;

public enum HashiCorpAuthMethod
{
    Kubernetes,
    AppRole
}

public enum AzureAuthMethod
{
    DefaultAzureCredential
}

public enum AwsAuthMethod
{
    DefaultCredentials
}
