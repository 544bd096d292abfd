// The host's part, in the order the parts need: settings, stores, services, then the pipeline.
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using IdentitySuite.Abstractions.Models.Certificate;
using IdentitySuite.Abstractions.Models.Options;
using IdentitySuite.Core.Data.DbContexts;
using IdentitySuite.Core.Extensions;
using IdentitySuite.Core.Services;
using IdentitySuite.EntityFrameworkCore.MySql;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Storage;
using MySqlConnector;
using Quartz;
using Serilog;

var builder = WebApplication.CreateBuilder(new WebApplicationOptions { Args = args, EnvironmentName = "Development" });
var encryptionService = new EncryptionService(builder.Configuration);
var options = builder.BuildIdentitySuiteConfiguration(encryptionService, new BootstrapConfiguration(), _ => { },
    new LoggerConfiguration().CreateLogger());

var connectionString = options.Database.ConnectionStrings!.MySqlConnection!;
var configurator = new MySqlDbStoreConfigurator();
await configurator.EnsureCreatedAsync(connectionString, new MySqlConnectionStringBuilder(connectionString).Database, CancellationToken.None);
configurator.ConfigureIdentity(options, builder.Services);
configurator.ConfigureOpenIddictStore(builder.Services.AddOpenIddict(), options, "MySql");
configurator.ConfigureApplicationDb(options, builder.Services);
configurator.ConfigureDataProtection(options, builder.Services, LoadCertificates(builder.Environment.ContentRootPath));
configurator.ConfigureDistribuitedCache(options, builder.Services);
configurator.ConfigureDbHealthCheck(options, builder.Services);

builder.Services.AddAuditPipeline();
builder.Services.AddAuditRetentionJob();
builder.Services.AddQuartzHostedService();
builder.Services.AddServerRateLimiting(options.RateLimiting);
builder.Services.AddCorsPolicy(options.Cors);
builder.Services.AddAuthentication().AddExternalLoginProviders(options.LoginProviders ?? []);
builder.Services.Configure<CookiePolicyOptions>(cookies => cookies.UseLegacySameSiteCompatibility());
var cultures = options.SupportedCultures.OrderBy(c => c.Index).Select(c => c.Culture).ToArray();
builder.Services.Configure<RequestLocalizationOptions>(localization =>
    localization.SetDefaultCulture(cultures[0]).AddSupportedCultures(cultures).AddSupportedUICultures(cultures));

var app = builder.Build();
await CreateTablesAsync(app.Services);

app.UseCookiePolicy();
app.UseLocalization();
app.UseCors();
app.UseStaticFiles();
app.MapHealthChecks("/health");
app.Run();

// A self-signed certificate made at the first start and kept beside the settings.
static CertificatesStore LoadCertificates(string contentRoot)
{
    var path = Path.Combine(contentRoot, "IdentitySuite", "dataprotection.pfx");
    if (!File.Exists(path))
    {
        using var rsa = RSA.Create(2048);
        var request = new CertificateRequest("CN=IdentitySuite example", rsa, HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1);
        using var created = request.CreateSelfSigned(DateTimeOffset.UtcNow.AddDays(-1), DateTimeOffset.UtcNow.AddYears(2));
        File.WriteAllBytes(path, created.Export(X509ContentType.Pfx));
    }
    var certificate = X509CertificateLoader.LoadPkcs12FromFile(path, null, X509KeyStorageFlags.Exportable);
    return new CertificatesStore
    {
        SigningCertificate = certificate, EncryptionCertificate = certificate,
        ValidationCertificates = [certificate], DecryptionCertificates = [certificate]
    };
}

// Each context creates its tables from its model when they are not there yet.
static async Task CreateTablesAsync(IServiceProvider services)
{
    using var scope = services.CreateScope();
    await using var application = await scope.ServiceProvider.GetRequiredService<IDbContextFactory<ApplicationDbContext>>().CreateDbContextAsync();
    DbContext[] contexts =
    [
        scope.ServiceProvider.GetRequiredService<DefaultIdentityUserDbContext>(),
        scope.ServiceProvider.GetRequiredService<DefaultIdentityServerDbContext>(),
        application,
        scope.ServiceProvider.GetRequiredService<DataProtectionKeyDbContext>(),
        scope.ServiceProvider.GetRequiredService<DistributedCacheDbContext>()
    ];
    foreach (var context in contexts)
    {
        var table = context.Model.GetEntityTypes().Select(e => e.GetTableName()).First(name => name is not null);
        var found = await context.Database.SqlQuery<int>(
            $"SELECT COUNT(*) AS Value FROM information_schema.TABLES WHERE TABLE_SCHEMA = DATABASE() AND TABLE_NAME = {table}").SingleAsync();
        if (found == 0)
        {
            await context.GetService<IRelationalDatabaseCreator>().CreateTablesAsync();
        }
    }
}
