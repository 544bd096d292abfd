using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using IdentitySuite.Abstractions.Data.Entities;
using IdentitySuite.Abstractions.Enums;
using IdentitySuite.Abstractions.Models.Certificate;
using IdentitySuite.Core.Data.DbContexts;
using IdentitySuite.Core.Extensions;
using IdentitySuite.EntityFrameworkCore.MySql;
using Microsoft.AspNetCore.DataProtection;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Caching.Distributed;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Diagnostics.HealthChecks;
using MySqlConnector;

namespace IdentitySuite.Tests;

// The MySQL store configurator on MariaDB
public class StoreTests
{
    private readonly MySqlDbStoreConfigurator configurator = new();

    [Fact]
    public async Task EnsureCreated_creates_once_and_refuses_an_invalid_name_before_connecting()
    {
        var name = "istest_create_" + Guid.NewGuid().ToString("N")[..8];
        Assert.True(await configurator.EnsureCreatedAsync(TestDatabase.Server, name, CancellationToken.None));
        Assert.False(await configurator.EnsureCreatedAsync(TestDatabase.Server, name, CancellationToken.None));
        await TestDatabase.DropAsync(name);

        // Port 1 has no server: reaching it would throw a MySqlException, not an ArgumentException.
        await Assert.ThrowsAsync<ArgumentException>(() =>
            configurator.EnsureCreatedAsync("Server=127.0.0.1;Port=1;User ID=x;Password=y;", "bad-name`; DROP", CancellationToken.None));
    }

    [Fact]
    public async Task Application_db_templates_fall_back_to_the_default_client_and_appearance_is_upserted()
    {
        var options = await TestDatabase.CreateAsync("istest_application");
        var services = new ServiceCollection();
        configurator.ConfigureApplicationDb(options, services);
        var factory = services.BuildServiceProvider().GetRequiredService<IDbContextFactory<ApplicationDbContext>>();
        await using var db = await factory.CreateDbContextAsync();
        await TestDatabase.CreateTablesAsync(db);

        const string fallback = "__client-default-identitysuite__";
        db.MessageTemplates.AddRange(
            new MessageTemplate { ClientId = fallback, MessageType = "ConfirmEmail", LanguageCode = "en", MessageHtml = "default-en" },
            new MessageTemplate { ClientId = fallback, MessageType = "ResetPassword", LanguageCode = "en", MessageHtml = "default-reset" },
            new MessageTemplate { ClientId = "app", MessageType = "ConfirmEmail", LanguageCode = "en", MessageHtml = "app-en" });
        await db.SaveChangesAsync();

        Assert.Equal("app-en", await db.GetMessageHtmlOrDefaultAsync("app", "ConfirmEmail", "en"));
        Assert.Equal("default-reset", await db.GetMessageHtmlOrDefaultAsync("app", "ResetPassword", "en"));
        Assert.Equal("default-en", (await db.GetMessageOrDefaultAsync("other", "ConfirmEmail", "en"))!.MessageHtml);
        Assert.Null(await db.GetMessageHtmlOrDefaultAsync("app", "ConfirmEmail", "it"));
        Assert.Equal(["app-en", "default-reset"], (await db.GetMessagesOrDefaultAsync("app")).Select(m => m.MessageHtml).Order());

        await db.UpsertClientAppearanceAsync(new ClientAppearance { ClientId = "app", BrandTitle = "One", Template = LoginTemplate.Centered });
        await db.UpsertClientAppearanceAsync(new ClientAppearance { ClientId = "app", BrandTitle = "Two", LogoUrl = "/logo.png" });
        var appearance = await db.GetClientAppearanceAsync("app");
        Assert.Equal(("Two", "/logo.png"), (appearance!.BrandTitle, appearance.LogoUrl));
        Assert.Equal(1, await db.ClientAppearances.CountAsync());
        await db.DeleteClientAppearanceAsync("app");
        Assert.Null(await db.GetClientAppearanceAsync("app"));
    }

    [Fact]
    public async Task Data_protection_keys_are_stored_encrypted_with_the_store_certificate()
    {
        var options = await TestDatabase.CreateAsync("istest_dataprotection");
        using var rsa = RSA.Create(2048);
        var request = new CertificateRequest("CN=IdentitySuite test", rsa, HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1);
        using var certificate = request.CreateSelfSigned(DateTimeOffset.UtcNow.AddDays(-1), DateTimeOffset.UtcNow.AddDays(30));
        var store = new CertificatesStore
        {
            SigningCertificate = certificate, EncryptionCertificate = certificate,
            ValidationCertificates = [certificate], DecryptionCertificates = [certificate]
        };

        var services = new ServiceCollection().AddLogging();
        configurator.ConfigureDataProtection(options, services, store);
        var provider = services.BuildServiceProvider();
        using (var scope = provider.CreateScope())
        {
            await TestDatabase.CreateTablesAsync(scope.ServiceProvider.GetRequiredService<DataProtectionKeyDbContext>());
        }

        var protector = provider.GetRequiredService<IDataProtectionProvider>().CreateProtector("test");
        Assert.Equal("secret value", protector.Unprotect(protector.Protect("secret value")));

        using (var scope = provider.CreateScope())
        {
            var key = Assert.Single(await scope.ServiceProvider.GetRequiredService<DataProtectionKeyDbContext>().DataProtectionKeys.ToListAsync());
            Assert.Contains("EncryptedData", key.Xml);
            Assert.Contains(Convert.ToBase64String(certificate.RawData), key.Xml);
            Assert.DoesNotContain("<masterKey", key.Xml);
        }
    }

    [Fact]
    public async Task Distributed_cache_sets_gets_refreshes_removes_and_hides_expired_entries()
    {
        var options = await TestDatabase.CreateAsync("istest_cache");
        var services = new ServiceCollection();
        configurator.ConfigureDistribuitedCache(options, services);
        var provider = services.BuildServiceProvider();
        using (var scope = provider.CreateScope())
        {
            await TestDatabase.CreateTablesAsync(scope.ServiceProvider.GetRequiredService<DistributedCacheDbContext>());
        }
        var cache = provider.GetRequiredService<IDistributedCache>();

        await cache.SetStringAsync("session", "data", new DistributedCacheEntryOptions { SlidingExpiration = TimeSpan.FromMinutes(5) });
        Assert.Equal("data", await cache.GetStringAsync("session"));
        await cache.SetStringAsync("session", "changed", new DistributedCacheEntryOptions { SlidingExpiration = TimeSpan.FromMinutes(5) });
        await cache.RefreshAsync("session");
        Assert.Equal("changed", await cache.GetStringAsync("session"));
        await cache.RemoveAsync("session");
        Assert.Null(await cache.GetStringAsync("session"));

        await cache.SetStringAsync("short", "gone soon", new DistributedCacheEntryOptions { AbsoluteExpirationRelativeToNow = TimeSpan.FromSeconds(1) });
        Assert.Equal("gone soon", await cache.GetStringAsync("short"));
        await Task.Delay(1500);
        Assert.Null(await cache.GetStringAsync("short"));

        // A sliding entry is not kept past its absolute expiration, however often it is read.
        await cache.SetStringAsync("capped", "x", new DistributedCacheEntryOptions
        {
            SlidingExpiration = TimeSpan.FromMinutes(5), AbsoluteExpirationRelativeToNow = TimeSpan.FromSeconds(1)
        });
        await cache.RefreshAsync("capped");
        await Task.Delay(1500);
        Assert.Null(await cache.GetStringAsync("capped"));
    }

    [Fact]
    public async Task Health_check_is_healthy_with_the_server_and_unhealthy_with_a_wrong_password()
    {
        var options = await TestDatabase.CreateAsync("istest_health");
        var services = new ServiceCollection().AddLogging();
        configurator.ConfigureDbHealthCheck(options, services);
        Assert.Equal(HealthStatus.Healthy, (await services.BuildServiceProvider().GetRequiredService<HealthCheckService>().CheckHealthAsync()).Status);

        options.Database.ConnectionStrings!.MySqlConnection = new MySqlConnectionStringBuilder(options.Database.ConnectionStrings.MySqlConnection!) { Password = "wrong" }.ConnectionString;
        services = new ServiceCollection().AddLogging();
        configurator.ConfigureDbHealthCheck(options, services);
        Assert.Equal(HealthStatus.Unhealthy, (await services.BuildServiceProvider().GetRequiredService<HealthCheckService>().CheckHealthAsync()).Status);
    }
}
