using System.Security.Claims;
using IdentitySuite.Abstractions.Data.Entities;
using IdentitySuite.Abstractions.Interfaces;
using IdentitySuite.Abstractions.Interfaces.Entities;
using IdentitySuite.Abstractions.Models.Audit;
using IdentitySuite.Abstractions.Models.Options;
using IdentitySuite.Core.Data.DbContexts;
using IdentitySuite.Core.Extensions;
using IdentitySuite.EntityFrameworkCore.MySql;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Identity;
using Microsoft.AspNetCore.Identity.EntityFrameworkCore;
using Microsoft.Extensions.DependencyInjection;

namespace IdentitySuite.Tests;

/// <summary>Keeps what reaches IAuditService, in order.</summary>
public sealed class RecordingAuditService : IAuditService
{
    public List<AdminAuditEvent> Admin { get; } = [];
    public void Track(SecurityAuditEvent auditEvent) { }
    public void Track(AdminAuditEvent auditEvent) => Admin.Add(auditEvent);
}

// Identity on MariaDB and IIdentitySuiteUserService
public class UserServiceTests : IAsyncLifetime
{
    private sealed class IntUser : IdentitySuiteUser<int>;

    private sealed class CustomUserStore(DefaultIdentityUserDbContext context)
        : UserStore<DefaultIdentitySuiteUser, DefaultIdentitySuiteRole, DefaultIdentityUserDbContext, Guid, DefaultIdentitySuiteUserClaim,
            DefaultIdentitySuiteUserRole, DefaultIdentitySuiteUserLogin, DefaultIdentitySuiteUserToken, DefaultIdentitySuiteRoleClaim>(context);

    private sealed class CustomRoleStore(DefaultIdentityUserDbContext context)
        : RoleStore<DefaultIdentitySuiteRole, DefaultIdentityUserDbContext, Guid, DefaultIdentitySuiteUserRole, DefaultIdentitySuiteRoleClaim>(context);

    private sealed class CustomHasher : PasswordHasher<DefaultIdentitySuiteUser>;

    private readonly RecordingAuditService audit = new();
    private IServiceProvider provider = null!;

    public async Task InitializeAsync()
    {
        var options = await TestDatabase.CreateAsync("istest_identity");
        var services = new ServiceCollection().AddLogging().AddSingleton<IAuditService>(audit);
        new MySqlDbStoreConfigurator().ConfigureIdentity(options, services);
        provider = services.BuildServiceProvider();
        using var scope = provider.CreateScope();
        await TestDatabase.CreateTablesAsync(scope.ServiceProvider.GetRequiredService<DefaultIdentityUserDbContext>());
        await scope.ServiceProvider.GetRequiredService<RoleManager<DefaultIdentitySuiteRole>>().CreateAsync(new DefaultIdentitySuiteRole { Name = "Admin" });
    }

    public Task DisposeAsync() => Task.CompletedTask;

    private async Task<(IIdentitySuiteUserService Service, IIdentitySuiteUser User)> NewUserAsync(IServiceScope scope, string name)
    {
        var service = scope.ServiceProvider.GetRequiredService<IIdentitySuiteUserService>();
        var user = service.CreateUser();
        user.UserName = name;
        user.Email = $"{name}@example.test";
        Assert.True((await service.CreateAsync(user, "Passw0rd!")).Succeeded);
        return (service, user);
    }

    [Fact]
    public async Task Create_find_add_role_and_claim_and_check_password()
    {
        using var scope = provider.CreateScope();
        var (service, user) = await NewUserAsync(scope, "alice");

        var id = Guid.Parse(user.GetUserId());
        Assert.Equal(7, id.Version);
        Assert.NotEqual(default, user.CreatedOn);
        Assert.Equal(user.CreatedOn, user.LastUpdated);

        using var other = provider.CreateScope();
        var reader = other.ServiceProvider.GetRequiredService<IIdentitySuiteUserService>();
        Assert.Equal(id.ToString(), (await reader.FindByNameAsync("alice"))!.GetUserId());
        Assert.Equal("alice", (await reader.FindByEmailAsync("alice@example.test"))!.UserName);
        Assert.Equal("alice", (await reader.FindByIdAsync(id.ToString()))!.UserName);

        Assert.True((await service.AddToRoleAsync(user, "Admin")).Succeeded);
        Assert.True((await service.AddClaimAsync(user, new Claim("department", "it"))).Succeeded);
        Assert.True(await service.IsInRoleAsync(user, "Admin"));
        Assert.Equal(["Admin"], await service.GetRolesAsync(user));
        Assert.Contains(await service.GetClaimsAsync(user), c => c.Type == "department" && c.Value == "it");
        Assert.True(await service.CheckPasswordAsync(user, "Passw0rd!"));
        Assert.False(await service.CheckPasswordAsync(user, "wrong-password"));
    }

    [Fact]
    public async Task Audited_changes_carry_the_event_type_target_and_actor()
    {
        using var scope = provider.CreateScope();
        var (service, user) = await NewUserAsync(scope, "bob");
        await service.AddToRoleAsync(user, "Admin");
        await service.SetLockoutEndDateAsync(user, null);
        var stranger = new DefaultIdentitySuiteUser { UserName = "stranger" };
        Assert.False((await service.CreateAsync(stranger, "short")).Succeeded);
        Assert.False((await service.ConfirmEmailAsync(user, "bad-token")).Succeeded);
        Assert.False((await service.ResetPasswordAsync(user, "bad-token", "N3w-Passw0rd!")).Succeeded);
        Assert.False((await service.ChangePasswordAsync(user, "wrong-password", "N3w-Passw0rd!")).Succeeded);

        Assert.Equal(["UserCreated", "UserRoleAssigned", "UserUnlocked"], audit.Admin.Select(e => e.EventType));
        Assert.Equal(user.GetUserId(), audit.Admin[0].TargetId);
        var assigned = audit.Admin[1];
        Assert.Equal(("System", "System", "User", user.GetUserId(), "bob"), (assigned.ActorId, assigned.ActorName, assigned.TargetType, assigned.TargetId, assigned.TargetName));
        Assert.Equal("Admin", Assert.IsType<AuditDetails>(assigned.Details).Values["role"].GetString());

        scope.ServiceProvider.GetRequiredService<IHttpContextAccessor>().HttpContext = new DefaultHttpContext
        {
            User = new ClaimsPrincipal(new ClaimsIdentity([new Claim("sub", "admin-1"), new Claim("name", "Admin One")], "test"))
        };
        await service.RemoveFromRoleAsync(user, "Admin");
        Assert.Equal(("UserRoleRemoved", "admin-1", "Admin One"), (audit.Admin[^1].EventType, audit.Admin[^1].ActorId, audit.Admin[^1].ActorName));
    }

    [Fact]
    public async Task Tokens_passwords_logins_two_factor_and_passkeys_work_against_the_tables()
    {
        using var scope = provider.CreateScope();
        var (service, user) = await NewUserAsync(scope, "carol");

        Assert.True((await service.ConfirmEmailAsync(user, await service.GenerateEmailConfirmationTokenAsync(user))).Succeeded);
        Assert.True(await service.IsEmailConfirmedAsync(user));
        var change = await service.GenerateChangeEmailTokenAsync(user, "carol2@example.test");
        Assert.True((await service.ChangeEmailAsync(user, "carol2@example.test", change)).Succeeded);
        Assert.Equal("carol2@example.test", await service.GetEmailAsync(user));

        Assert.True((await service.ResetPasswordAsync(user, await service.GeneratePasswordResetTokenAsync(user), "N3w-Passw0rd!")).Succeeded);
        Assert.False((await service.ChangePasswordAsync(user, "Passw0rd!", "Other-Passw0rd1")).Succeeded);
        Assert.True((await service.ChangePasswordAsync(user, "N3w-Passw0rd!", "Other-Passw0rd1")).Succeeded);

        Assert.True((await service.SetTwoFactorEnabledAsync(user, true)).Succeeded);
        var code = await service.GenerateTwoFactorTokenAsync(user, TokenOptions.DefaultEmailProvider);
        Assert.True(await service.VerifyTwoFactorTokenAsync(user, TokenOptions.DefaultEmailProvider, code));
        Assert.False(await service.VerifyTwoFactorTokenAsync(user, TokenOptions.DefaultEmailProvider, "000000x"));
        Assert.Equal(3, (await service.GenerateNewTwoFactorRecoveryCodesAsync(user, 3)).Count());
        Assert.Equal(3, await service.CountRecoveryCodesAsync(user));

        Assert.True((await service.AddLoginAsync(user, new ExternalLoginInfo(new ClaimsPrincipal(), "GitHub", "gh-1", "GitHub"))).Succeeded);
        Assert.Equal("carol", (await service.FindByLoginAsync("GitHub", "gh-1"))!.UserName);
        Assert.True((await service.RemoveLoginAsync(user, "GitHub", "gh-1")).Succeeded);
        Assert.Empty(await service.GetLoginsAsync(user));

        Assert.True((await service.SetAuthenticationTokenAsync(user, "GitHub", "access", "t1")).Succeeded);
        Assert.Equal("t1", await service.GetAuthenticationTokenAsync(user, "GitHub", "access"));

        byte[] credentialId = [1, 2, 3, 4];
        var passkey = new UserPasskeyInfo(credentialId, [9, 9], DateTimeOffset.UtcNow, 0, ["usb"], true, false, false, [1], [2]) { Name = "key" };
        Assert.True((await service.AddOrUpdatePasskeyAsync(user, passkey)).Succeeded);
        Assert.Equal("key", (await service.GetPasskeyAsync(user, credentialId))!.Name);
        Assert.True((await service.RemovePasskeyAsync(user, credentialId)).Succeeded);
        Assert.Empty(await service.GetPasskeysAsync(user));

        Assert.True((await service.SetLockoutEndDateAsync(user, DateTimeOffset.UtcNow.AddHours(1))).Succeeded);
        Assert.True(await service.IsLockedOutAsync(user));
        Assert.True((await service.DeleteAsync(user)).Succeeded);
        Assert.Null(await service.FindByNameAsync("carol"));
    }

    [Fact]
    public async Task Custom_stores_and_hasher_are_the_ones_registered_and_a_missing_connection_or_another_key_type_is_refused()
    {
        var options = await TestDatabase.CreateAsync("istest_identity_custom");
        options.UseCustomStores<CustomUserStore, CustomRoleStore>().Database.Identity.PasswordHasherType = typeof(CustomHasher);
        var services = new ServiceCollection().AddLogging().AddSingleton<IAuditService>(audit);
        new MySqlDbStoreConfigurator().ConfigureIdentity(options, services);
        using (var scope = services.BuildServiceProvider().CreateScope())
        {
            Assert.IsType<CustomUserStore>(scope.ServiceProvider.GetRequiredService<IUserStore<DefaultIdentitySuiteUser>>());
            Assert.IsType<CustomRoleStore>(scope.ServiceProvider.GetRequiredService<IRoleStore<DefaultIdentitySuiteRole>>());
            Assert.IsType<CustomHasher>(scope.ServiceProvider.GetRequiredService<UserManager<DefaultIdentitySuiteUser>>().PasswordHasher);
        }

        options.Database.ConnectionStrings!.MySqlConnection = null;
        Assert.Equal("MySQL connection string not found",
            Assert.Throws<InvalidOperationException>(() => new MySqlDbStoreConfigurator().ConfigureIdentity(options, new ServiceCollection())).Message);
        Assert.Equal("MySQL connection string not found",
            Assert.Throws<InvalidOperationException>(() => new MySqlDbStoreConfigurator().ConfigureOpenIddictStore(new ServiceCollection().AddOpenIddict(), options, "MySql")).Message);

        options.Database.Identity.UserType = typeof(IntUser);
        var error = Assert.Throws<InvalidOperationException>(() => new MySqlDbStoreConfigurator().ConfigureIdentity(options, new ServiceCollection()));
        Assert.Contains("uses key type 'Int32'", error.Message);
    }
}
