/*
 * Carries names, application name and host address that the email models pass under the Account
 * key.
 */
namespace IdentitySuite.Abstractions.Models.Template;

public sealed class AccountInfo
{
    public string? HostUrl { get; set; }
    public string? FirstName { get; set; }
    public string? LastName { get; set; }
    public string? ApplicationName { get; set; }
}
