using System.Security.Cryptography;
using System.Text.Json.Nodes;
using IdentitySuite.Abstractions.Enums;
using IdentitySuite.Abstractions.Models.Options;
using IdentitySuite.Core.Extensions;
using IdentitySuite.Core.Services;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Options;
using Serilog;

namespace IdentitySuite.Tests;

// Settings load and decrypt
public sealed class SettingsTests : IDisposable
{
    private readonly string root = Directory.CreateTempSubdirectory("identitysuite-settings-").FullName;
    private readonly string key = Convert.ToBase64String(RandomNumberGenerator.GetBytes(32));

    public void Dispose() => Directory.Delete(root, true);

    private static EncryptionService Service(string? key)
        => new(new ConfigurationBuilder().AddInMemoryCollection(new Dictionary<string, string?> { [EncryptionService.KeySetting] = key }).Build());

    private WebApplicationBuilder Builder(string connectionValue)
    {
        Directory.CreateDirectory(Path.Combine(root, "IdentitySuite"));
        File.WriteAllText(Path.Combine(root, "appsettings.json"), $$"""{ "IdentitySuite": { "EncryptionKey": "{{key}}" } }""");
        File.WriteAllText(Path.Combine(root, "IdentitySuite", "identitySuiteSettings.Development.json"), $$"""
            { "IdentitySuiteOptions": { "Database": { "ConnectionStrings": { "MySqlConnection": "{{connectionValue}}" } },
              "DashboardOptions": { "SecurityEventRetentionDays": 12 } } }
            """);
        File.WriteAllText(Path.Combine(root, "IdentitySuite", "securityHeaderSettings.Development.json"),
            """{ "SecurityHeader": { "FontSrcUris": [ "https://fonts.example.test" ] } }""");
        return WebApplication.CreateBuilder(new WebApplicationOptions { ContentRootPath = root, EnvironmentName = "Development" });
    }

    [Fact]
    public void Settings_files_bind_with_encrypted_values_read_back_as_plain()
    {
        var plain = "Server=127.0.0.1;Database=suite;";
        var cipher = ":==:" + Service(key).Encrypt(plain);
        var builder = Builder(cipher);
        var encryption = new EncryptionService(builder.Configuration);

        var options = builder.BuildIdentitySuiteConfiguration(encryption, new BootstrapConfiguration(), o => o.GoogleFontKey = "font-key",
            new LoggerConfiguration().CreateLogger());

        Assert.Equal(plain, options.Database.ConnectionStrings!.MySqlConnection);
        Assert.Equal((12, "font-key"), (options.DashboardOptions.SecurityEventRetentionDays, options.GoogleFontKey));
        var provider = builder.Services.BuildServiceProvider();
        var registered = provider.GetRequiredService<IOptions<IdentitySuiteOptions>>().Value;
        Assert.Equal((plain, "font-key"), (registered.Database.ConnectionStrings!.MySqlConnection, registered.GoogleFontKey));
        Assert.Equal(["https://fonts.example.test"], provider.GetRequiredService<IOptions<SecurityHeader>>().Value.FontSrcUris!);
    }

    [Fact]
    public void Other_vault_providers_are_not_supported()
    {
        var builder = Builder("plain");
        Assert.Throws<NotSupportedException>(() => builder.BuildIdentitySuiteConfiguration(new EncryptionService(builder.Configuration),
            new BootstrapConfiguration { Provider = VaultProvider.AzureKeyVault }, _ => { }, new LoggerConfiguration().CreateLogger()));
    }

    [Fact]
    public void Encryption_round_trips_and_refuses_changed_cipher_text_foreign_keys_and_missing_keys()
    {
        var service = Service(key);
        var cipher = service.Encrypt("secret");
        Assert.NotEqual(cipher, service.Encrypt("secret"));
        Assert.Equal("secret", service.Decrypt(cipher));
        Assert.Equal(42, service.DecryptJsonValue(service.EncryptJsonValue(JsonValue.Create(42))).GetValue<int>());

        var bytes = Convert.FromBase64String(cipher);
        bytes[^1] ^= 1;
        Assert.ThrowsAny<CryptographicException>(() => service.Decrypt(Convert.ToBase64String(bytes)));
        Assert.ThrowsAny<CryptographicException>(() => Service(Convert.ToBase64String(RandomNumberGenerator.GetBytes(32))).Decrypt(cipher));

        Assert.Contains(EncryptionService.KeySetting, Assert.Throws<InvalidOperationException>(() => Service(null)).Message);
        Assert.Contains(EncryptionService.KeySetting, Assert.Throws<InvalidOperationException>(() => Service("c2hvcnQ=")).Message);

        var config = new ConfigurationBuilder().AddInMemoryCollection(new Dictionary<string, string?>
        {
            ["A:B"] = ":==:" + service.Encrypt("deep"), ["A:C"] = "plain"
        }).Build().Decrypt(service);
        Assert.Equal(("deep", "plain"), (config["A:B"], config["A:C"]));
    }

    [Fact]
    public async Task UpdateSettingValue_writes_a_nested_key_and_keeps_the_rest()
    {
        var builder = Builder("plain");
        var environment = builder.Environment;
        await environment.UpdateSettingValueAsync("IdentitySuiteOptions:Cors:Origins:First", JsonValue.Create("https://a.test"));
        await environment.UpdateSettingValueAsync("IdentitySuiteOptions:DashboardOptions:SecurityEventRetentionDays", JsonValue.Create(5));

        var json = JsonNode.Parse(File.ReadAllText(Path.Combine(root, "IdentitySuite", "identitySuiteSettings.Development.json")))!;
        Assert.Equal("https://a.test", json["IdentitySuiteOptions"]!["Cors"]!["Origins"]!["First"]!.GetValue<string>());
        Assert.Equal(5, json["IdentitySuiteOptions"]!["DashboardOptions"]!["SecurityEventRetentionDays"]!.GetValue<int>());
        Assert.Equal("plain", json["IdentitySuiteOptions"]!["Database"]!["ConnectionStrings"]!["MySqlConnection"]!.GetValue<string>());
    }
}
