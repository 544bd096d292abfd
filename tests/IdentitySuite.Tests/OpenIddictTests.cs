/*
 * Integration checks for OpenIddict stores wired through the MySQL store configurator against a
 * real database, together with IdentitySuite's scope, token and authorization services and manager
 * extensions. InitializeAsync creates the database, registers a recording audit service as a
 * singleton, builds the provider and creates the tables. Each test then opens its own DI scope to
 * resolve scoped services. Assertions on exact counts and on audit list indexes expect empty
 * tables and an empty recorder at the start of each test.
 */
using System.Collections.Immutable;
using System.Text.Json;
using IdentitySuite.Abstractions.Interfaces;
using IdentitySuite.Abstractions.Interfaces.Entities;
using IdentitySuite.Abstractions.Models.Audit;
using IdentitySuite.Core.Data.DbContexts;
using IdentitySuite.Core.Extensions;
using IdentitySuite.EntityFrameworkCore.MySql;
using Microsoft.Extensions.DependencyInjection;
using OpenIddict.Abstractions;
using static OpenIddict.Abstractions.OpenIddictConstants;

namespace IdentitySuite.Tests;

// OpenIddict on MariaDB and the scope, token and authorization services
public class OpenIddictTests : IAsyncLifetime
{
    /// <summary>
    /// Singleton recorder. Its Admin list is read to check audit event types, targets and details
    /// in the order they were raised.
    /// </summary>
    private readonly RecordingAuditService audit = new();
    private IServiceProvider provider = null!;

    public async Task InitializeAsync()
    {
        var options = await TestDatabase.CreateAsync("istest_openiddict");
        var services = new ServiceCollection().AddLogging().AddSingleton<IAuditService>(audit);
        // The configurator attaches the OpenIddict stores to the builder using the test database
        // options and the provider name "MySql".
        new MySqlDbStoreConfigurator().ConfigureOpenIddictStore(services.AddOpenIddict(), options, "MySql");
        provider = services.BuildServiceProvider();
        // The DbContext is resolved inside a scope because it is a scoped service.
        using var scope = provider.CreateScope();
        await TestDatabase.CreateTablesAsync(scope.ServiceProvider.GetRequiredService<DefaultIdentityServerDbContext>());
    }

    public Task DisposeAsync() => Task.CompletedTask;

    /// <summary>
    /// Creates a public client and count valid refresh tokens for subject "user-1" that expire in
    /// one hour. It returns the application id so callers can target that client's tokens.
    /// </summary>
    private static async Task<string> CreateTokensAsync(IServiceProvider services, string clientId, int count)
    {
        var applications = services.GetRequiredService<IOpenIddictApplicationManager>();
        var application = await applications.CreateAsync(new OpenIddictApplicationDescriptor { ClientId = clientId, ClientType = ClientTypes.Public });
        var applicationId = await applications.GetIdAsync(application);
        var tokens = services.GetRequiredService<IOpenIddictTokenManager>();
        for (var i = 0; i < count; i++)
        {
            await tokens.CreateAsync(new OpenIddictTokenDescriptor
            {
                ApplicationId = applicationId, Subject = "user-1", Status = Statuses.Valid, Type = TokenTypeHints.RefreshToken,
                ExpirationDate = DateTimeOffset.UtcNow.AddHours(1)
            });
        }
        return applicationId!;
    }

    [Fact]
    public async Task Scope_with_resources_is_created_and_found_and_client_tokens_are_revoked_with_their_count()
    {
        using var scope = provider.CreateScope();
        var scopes = scope.ServiceProvider.GetRequiredService<IOpenIddictScopeService>();
        var created = await scopes.CreateAsync(new OpenIddictScopeDescriptor { Name = "api", DisplayName = "API", Resources = { "res1", "res2" } });
        // Scope ids are version-7 GUID strings.
        Assert.Equal(7, Guid.Parse(created.Id!).Version);

        // Resources are sorted before comparing, so only membership is checked.
        Assert.Equal(["res1", "res2"], (await scopes.FindByNameAsync("api"))!.Resources.Order());
        Assert.Equal("API", (await scopes.FindByIdAsync(created.Id!))!.DisplayName);
        Assert.Equal(["res1", "res2"], (await scopes.GetResourcesAsync("api")).Order());
        Assert.Equal("api", Assert.Single(await AsyncEnumerableExtensions.ToListAsync(scopes.FindByResourceAsync("res2"))).Name);
        // FindByNamesAsync skips names that match no scope, so "none" adds nothing.
        Assert.Single(await AsyncEnumerableExtensions.ToListAsync(scopes.FindByNamesAsync(["api", "none"])));
        Assert.Equal(1, await scopes.CountAsync());

        var applicationId = await CreateTokensAsync(scope.ServiceProvider, "app", 2);
        var tokens = scope.ServiceProvider.GetRequiredService<IOpenIddictTokenService>();
        // RevokeByClientAsync returns how many tokens it revoked: both tokens created above.
        Assert.Equal(2, await tokens.RevokeByClientAsync(applicationId));
        // A fresh scope reads the token status from the database rather than from entities already
        // loaded in the first scope.
        using (var other = provider.CreateScope())
        {
            var listed = await AsyncEnumerableExtensions.ToListAsync(other.ServiceProvider.GetRequiredService<IOpenIddictTokenService>().ListAsync());
            Assert.All(listed, t => Assert.Equal(Statuses.Revoked, t.Status));
        }

        // The last admin event records the revocation. Its count is a long, and its ClientId holds
        // the application id, not "app".
        var revoked = audit.Admin[^1];
        Assert.Equal("TokensRevokedByClient", revoked.EventType);
        Assert.Equal((2L, applicationId), (((TokensRevokedAuditDetails)revoked.Details!).RevokedCount, ((TokensRevokedAuditDetails)revoked.Details!).ClientId));
    }

    [Fact]
    public async Task Scope_update_and_delete_are_audited_and_a_missing_id_throws()
    {
        using var scope = provider.CreateScope();
        var scopes = scope.ServiceProvider.GetRequiredService<IOpenIddictScopeService>();
        var created = await scopes.CreateAsync(new OpenIddictScopeDescriptor { Name = "orders", Resources = { "r" } });
        // Update replaces the descriptor: DisplayName is set and the resources become two.
        await scopes.UpdateAsync(created.Id!, new OpenIddictScopeDescriptor { Name = "orders", DisplayName = "Orders", Resources = { "r", "s" } });
        Assert.Equal("Orders", (await scopes.FindByNameAsync("orders"))!.DisplayName);
        await scopes.DeleteAsync(created.Id!);
        Assert.Null(await scopes.FindByIdAsync(created.Id!));

        // Create, update and delete each raise one admin event, in that order. The delete event
        // targets ApiScope by name rather than by id.
        Assert.Equal(["ApiScopeCreated", "ApiScopeUpdated", "ApiScopeDeleted"], audit.Admin.Select(e => e.EventType));
        var updated = Assert.IsType<ApiScopeAuditDetails>(audit.Admin[1].Details);
        Assert.Equal(("orders", "Orders", 2), (updated.Name, updated.DisplayName, updated.Resources.Count));
        Assert.Equal(("ApiScope", "orders"), (audit.Admin[2].TargetType, audit.Admin[2].TargetId));

        // A fresh v7 GUID matches no row. Scope delete throws with an exact message, token delete
        // and authorization update throw, and TryRevokeAsync returns false instead.
        var missing = Guid.CreateVersion7().ToString();
        // The services return ValueTask, so AsTask adapts the call for ThrowsAsync.
        Assert.Equal($"Scope '{missing}' not found.", (await Assert.ThrowsAsync<InvalidOperationException>(() => scopes.DeleteAsync(missing).AsTask())).Message);
        var tokens = scope.ServiceProvider.GetRequiredService<IOpenIddictTokenService>();
        await Assert.ThrowsAsync<InvalidOperationException>(() => tokens.DeleteAsync(missing).AsTask());
        var authorizations = scope.ServiceProvider.GetRequiredService<IOpenIddictAuthorizationService>();
        await Assert.ThrowsAsync<InvalidOperationException>(() => authorizations.UpdateAsync(missing, new OpenIddictAuthorizationDescriptor()).AsTask());
        Assert.False(await authorizations.TryRevokeAsync(missing));
    }

    [Fact]
    public async Task Authorizations_and_tokens_are_created_found_revoked_and_deleted()
    {
        using var scope = provider.CreateScope();
        // The single refresh token created here is the only token listed later in this test.
        var applicationId = await CreateTokensAsync(scope.ServiceProvider, "web", 1);
        var authorizations = scope.ServiceProvider.GetRequiredService<IOpenIddictAuthorizationService>();
        var created = await authorizations.CreateAsync(new OpenIddictAuthorizationDescriptor
        {
            ApplicationId = applicationId, Subject = "user-7", Status = Statuses.Valid, Type = AuthorizationTypes.Permanent, Scopes = { "openid" }
        });
        Assert.Equal(7, Guid.Parse(created.Id!).Version);
        Assert.Equal(created.Id, Assert.Single(await AsyncEnumerableExtensions.ToListAsync(authorizations.FindBySubjectAsync("user-7"))).Id);

        await authorizations.UpdateAsync(created.Id!, new OpenIddictAuthorizationDescriptor
        {
            ApplicationId = applicationId, Subject = "user-7", Status = Statuses.Valid, Type = AuthorizationTypes.Permanent, Scopes = { "openid", "email" }
        });
        // The update replaced the scope set, which now holds email and openid.
        Assert.Equal(["email", "openid"], (await authorizations.FindByIdAsync(created.Id!))!.Scopes.Order());
        // Revoking changes Status to Revoked but keeps the row, so the count stays 1 until
        // DeleteAsync.
        Assert.True(await authorizations.TryRevokeAsync(created.Id!));
        Assert.Equal(Statuses.Revoked, (await authorizations.FindByIdAsync(created.Id!))!.Status);
        Assert.Equal(1, await authorizations.CountAsync());
        await authorizations.DeleteAsync(created.Id!);
        Assert.Equal(0, await authorizations.CountAsync());

        var tokens = scope.ServiceProvider.GetRequiredService<IOpenIddictTokenService>();
        var token = Assert.Single(await AsyncEnumerableExtensions.ToListAsync(tokens.ListAsync()));
        Assert.Equal("user-1", (await tokens.FindByIdAsync(token.Id!))!.Subject);
        // RevokeAllAsync returns the number of tokens it revoked: the one valid token.
        Assert.Equal(1, await tokens.RevokeAllAsync());
        await tokens.DeleteAsync(token.Id!);
        Assert.Equal(0, await tokens.CountAsync());
    }

    [Fact]
    public async Task Manager_extensions_read_claims_from_properties_and_check_requested_scopes()
    {
        using var scope = provider.CreateScope();
        var scopeManager = scope.ServiceProvider.GetRequiredService<IOpenIddictScopeManager>();
        // Claim names are stored as a JSON array under a scope property. GetClaimsFromProperties
        // returns them in order, and a scope without the property gives an empty result.
        await scopeManager.CreateAsync(new OpenIddictScopeDescriptor
        {
            Name = "profile",
            Properties = { ["urn:net:identitysuite:scope:property:claims"] = JsonSerializer.SerializeToElement(new[] { "name", "email" }) }
        });
        var plain = await scopeManager.CreateAsync(new OpenIddictScopeDescriptor { Name = "plain" });
        Assert.Equal(["name", "email"], await scopeManager.GetClaimsFromProperties((await scopeManager.FindByNameAsync("profile"))!));
        Assert.Empty(await scopeManager.GetClaimsFromProperties(plain));

        // ScopesExist is true only when every space-separated requested scope exists. A request
        // with no scope at all also passes.
        Assert.True(await scopeManager.ScopesExist(new OpenIddictRequest { Scope = "profile plain" }));
        Assert.False(await scopeManager.ScopesExist(new OpenIddictRequest { Scope = "profile unknown" }));
        Assert.True(await scopeManager.ScopesExist(new OpenIddictRequest()));

        var applicationManager = scope.ServiceProvider.GetRequiredService<IOpenIddictApplicationManager>();
        // The application property holds an array of Type/Value objects. GetClaimValuesDictionary
        // groups them by type and keeps their order, so role gives admin then user. A client
        // without the property gives an empty dictionary.
        var application = await applicationManager.CreateAsync(new OpenIddictApplicationDescriptor
        {
            ClientId = "claims-app",
            ClientType = ClientTypes.Public,
            Properties =
            {
                ["urn:net:identitysuite:property:claims"] = JsonSerializer.SerializeToElement(new[]
                {
                    new { Type = "role", Value = "admin" }, new { Type = "role", Value = "user" }, new { Type = "tenant", Value = "t1" }
                })
            }
        });
        var values = await applicationManager.GetClaimValuesDictionary(application);
        Assert.Equal(["admin", "user"], values["role"].ToArray());
        Assert.Equal(["t1"], values["tenant"].ToArray());
        var bare = await applicationManager.CreateAsync(new OpenIddictApplicationDescriptor { ClientId = "bare", ClientType = ClientTypes.Public });
        Assert.Empty(await applicationManager.GetClaimValuesDictionary(bare));
    }
}
