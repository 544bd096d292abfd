/*
 * Holds outgoing email settings: a provider choice, sender name and address, host, port and
 * credentials, plus a SendGrid base address that defaults to the public API.
 */
using System.Text.Json.Serialization;
using IdentitySuite.Abstractions.Enums;

namespace IdentitySuite.Abstractions.Models.Options;

public class EmailConfiguration
{
    public string SendGridUri { get; set; } = "https://api.sendgrid.com";

    public EmailProviderType Provider { get; set; }
    public string? FromName { get; set; }
    public string? From { get; set; }
    public string? Host { get; set; }
    public int Port { get; set; }
    public string? UserName { get; set; }
    public string? Password { get; set; }

    /// <summary>
    /// Derived from Password alone and left out of JSON; any non-null Password marks the
    /// configuration active, whatever Host or Provider hold.
    /// </summary>
    [JsonIgnore]
    public bool IsActive => Password is not null;
}
