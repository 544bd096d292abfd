/*
 * Gathers the settings sections into one root object; the sections and the culture list start as
 * new instances, so nested values can be read without null checks, while LoginProviders,
 * GoogleFontKey, LicenseKey, LicenseServer and Meta stay null until set.
 */
using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace IdentitySuite.Abstractions.Models.Options;

public class IdentitySuiteOptions
{
    public Database Database { get; set; } = new();
    public List<SupportedCulture> SupportedCultures { get; set; } = [];
    public EmailConfiguration EmailConfiguration { get; set; } = new();
    public Cors Cors { get; set; } = new();
    public RateLimiting RateLimiting { get; set; } = new();
    public ReverseProxy ReverseProxy { get; set; } = new();
    public OpenIddictOptions OpenIddictOptions { get; set; } = new();
    public UserIdentityOptions IdentityOptions { get; set; } = new();
    public List<LoginProvider>? LoginProviders { get; set; }
    public DashboardOptions DashboardOptions { get; set; } = new();
    public LoggingOptions Logging { get; set; } = new();
    public string? GoogleFontKey { get; set; }
    public string? LicenseKey { get; set; }

    /// <summary>
    /// WhenWritingDefault drops LicenseServer and Meta from serialized output while they are null.
    /// </summary>
    [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
    public string? LicenseServer { get; set; }

    [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
    public MetaOptions? Meta { get; set; }
}
