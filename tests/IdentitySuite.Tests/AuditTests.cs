/*
 * Integration tests that build a host over a MySQL test database with the audit pipeline and the
 * retention job, then start it so queued audit events are stored in the background. Because
 * storing happens after Track returns, tests poll the tables through WaitForAsync rather than
 * reading them once. Each test filters rows by values only it writes (a1 and u1, "failing",
 * "dave", "retention"), so other rows in the tables do not affect its counts.
 */
using System.Security.Claims;
using IdentitySuite.Abstractions.Constants;
using IdentitySuite.Abstractions.Data.Entities;
using IdentitySuite.Abstractions.Interfaces;
using IdentitySuite.Abstractions.Interfaces.Entities;
using IdentitySuite.Abstractions.Models.Audit;
using IdentitySuite.Abstractions.Models.Options;
using IdentitySuite.Core.Data.DbContexts;
using IdentitySuite.Core.Extensions;
using IdentitySuite.Core.Helpers;
using IdentitySuite.Core.Services;
using IdentitySuite.EntityFrameworkCore.MySql;
using Microsoft.AspNetCore.Identity;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Options;

namespace IdentitySuite.Tests;

// The audit pipeline in a started host
public class AuditTests : IAsyncLifetime
{
    private IHost host = null!;

    public async Task InitializeAsync()
    {
        var options = await TestDatabase.CreateAsync("istest_audit");
        // Ten days places the retention test's rows, 11 and 9 days old, on either side of the
        // cutoff.
        options.DashboardOptions.SecurityEventRetentionDays = 10;
        var builder = Host.CreateApplicationBuilder();
        var configurator = new MySqlDbStoreConfigurator();
        configurator.ConfigureApplicationDb(options, builder.Services);
        configurator.ConfigureIdentity(options, builder.Services);
        builder.Services.AddSingleton(Options.Create(options));
        builder.Services.AddAuditPipeline();
        builder.Services.AddAuditRetentionJob();
        host = builder.Build();
        // Tables for both the application context and the identity context are created before
        // StartAsync, so they exist once the background work begins; the identity context is taken
        // from a scope.
        await using (var db = await Factory.CreateDbContextAsync())
        {
            await TestDatabase.CreateTablesAsync(db);
        }
        using (var scope = host.Services.CreateScope())
        {
            await TestDatabase.CreateTablesAsync(scope.ServiceProvider.GetRequiredService<DefaultIdentityUserDbContext>());
        }
        await host.StartAsync();
    }

    public async Task DisposeAsync()
    {
        await host.StopAsync();
        host.Dispose();
    }

    private IDbContextFactory<ApplicationDbContext> Factory => host.Services.GetRequiredService<IDbContextFactory<ApplicationDbContext>>();

    /// <summary>
    /// Polls up to 100 times, 100 ms apart (about 10 s plus query time), with a fresh context each
    /// round so no tracked results carry over. It returns as soon as at least count rows match, so
    /// tests that expect exactly one row still check with Assert.Single.
    /// </summary>
    private async Task<List<T>> WaitForAsync<T>(Func<ApplicationDbContext, IQueryable<T>> query, int count)
    {
        for (var i = 0; i < 100; i++)
        {
            await using var db = await Factory.CreateDbContextAsync();
            var rows = await query(db).ToListAsync();
            if (rows.Count >= count)
            {
                return rows;
            }
            await Task.Delay(100);
        }
        throw new TimeoutException("The audit rows were not written.");
    }

    [Fact]
    public async Task Tracked_events_are_written_as_audit_rows()
    {
        var audit = host.Services.GetRequiredService<IAuditService>();
        // A fixed time lets the test compare CreatedOn exactly, which shows that OccurredOn is
        // stored as CreatedOn.
        var when = new DateTimeOffset(2026, 12, 1, 10, 0, 0, TimeSpan.Zero);
        audit.Track(new AdminAuditEvent
        {
            EventType = AdminAuditEventTypes.ApiScopeCreated, ActorId = "a1", ActorName = "Admin", TargetId = "s1", TargetName = "api",
            TargetType = "ApiScope", OccurredOn = when, Details = new ApiScopeAuditDetails { Name = "api", Resources = ["r1"] }
        });
        audit.Track(new SecurityAuditEvent
        {
            EventType = SecurityAuditEventTypes.LoginFailed, UserId = "u1", UserName = "alice", ClientId = "app", Success = false,
            FailureReason = "bad password", IpAddress = "127.0.0.1", OccurredOn = when
        });

        var admin = Assert.Single(await WaitForAsync(db => db.AdminAuditLogs.Where(x => x.ActorId == "a1"), 1));
        Assert.Equal(("ApiScopeCreated", "Admin", "s1", "api", "ApiScope", when), (admin.EventType, admin.ActorName, admin.TargetId, admin.TargetName, admin.TargetType, admin.CreatedOn));
        // Details is stored as text and only becomes typed again through AuditDetailsSerializer,
        // keyed by the event type.
        var details = Assert.IsType<ApiScopeAuditDetails>(AuditDetailsSerializer.Deserialize(admin.EventType, admin.Details));
        Assert.Equal(("api", "r1"), (details.Name, Assert.Single(details.Resources)));

        var security = Assert.Single(await WaitForAsync(db => db.SecurityAuditLogs.Where(x => x.UserId == "u1"), 1));
        Assert.Equal(("LoginFailed", "alice", "app", false, "bad password", "127.0.0.1", when),
            (security.EventType, security.UserName, security.ClientId, security.Success, security.FailureReason, security.IpAddress, security.CreatedOn));
    }

    [Fact]
    public async Task A_failed_write_does_not_stop_the_worker()
    {
        var audit = host.Services.GetRequiredService<IAuditService>();
        // EventType is a NOT NULL column, so this row cannot be written.
        audit.Track(new SecurityAuditEvent { EventType = null!, UserId = "failing", Success = true });
        // The valid event is queued after the one that cannot be written; finding it stored, and
        // as the only row, shows the worker carried on past the failed insert.
        audit.Track(new SecurityAuditEvent { EventType = "Written", UserId = "failing", Success = true });

        var row = Assert.Single(await WaitForAsync(db => db.SecurityAuditLogs.Where(x => x.UserId == "failing"), 1));
        Assert.Equal("Written", row.EventType);
    }

    [Fact]
    public async Task User_service_details_read_back_typed_and_unknown_or_bad_rows_give_null()
    {
        // Identity services are resolved from a scope, and the Staff role is created first because
        // AddToRoleAsync needs the role to exist.
        using var scope = host.Services.CreateScope();
        var users = scope.ServiceProvider.GetRequiredService<IIdentitySuiteUserService>();
        await scope.ServiceProvider.GetRequiredService<RoleManager<DefaultIdentitySuiteRole>>().CreateAsync(new DefaultIdentitySuiteRole { Name = "Staff" });
        var user = users.CreateUser();
        user.UserName = "dave";
        user.Email = "dave@example.test";
        await users.CreateAsync(user, "Passw0rd!");
        await users.AddClaimAsync(user, new Claim("department", "sales"));
        await users.AddToRoleAsync(user, "Staff");
        await users.ChangeEmailAsync(user, "dave2@example.test", await users.GenerateChangeEmailTokenAsync(user, "dave2@example.test"));

        // Waits for at least five admin rows that target "dave"; Read then requires exactly one
        // row of each type it checks.
        var rows = await WaitForAsync(db => db.AdminAuditLogs.Where(x => x.TargetName == "dave"), 5);
        var claim = Assert.Single(Assert.IsType<ClaimsAuditDetails>(Read(rows, AdminAuditEventTypes.UserClaimAdded)).Claims);
        Assert.Equal(("department", "sales"), (claim.ClaimType, claim.ClaimValue));
        Assert.Equal("Staff", Assert.IsType<RolesAuditDetails>(Read(rows, AdminAuditEventTypes.UserRoleAssigned)).Role);
        var email = Assert.IsType<EmailChangedAuditDetails>(Read(rows, AdminAuditEventTypes.UserEmailChanged));
        Assert.Equal(("dave@example.test", "dave2@example.test"), (email.OldEmail, email.NewEmail));

        // Deserialize gives null rather than throwing for an unknown event type, for text that is
        // not JSON and for null details.
        Assert.Null(AuditDetailsSerializer.Deserialize("SomethingElse", "{\"a\":1}"));
        Assert.Null(AuditDetailsSerializer.Deserialize(AdminAuditEventTypes.UserClaimAdded, "{not json"));
        Assert.Null(AuditDetailsSerializer.Deserialize(AdminAuditEventTypes.UserClaimAdded, null));
    }

    /// <summary>
    /// Single throws when the event type is missing or repeated, so a duplicate audit row fails the
    /// test.
    /// </summary>
    private static IAuditDetails? Read(List<AdminAuditLog> rows, string eventType)
    {
        var row = rows.Single(r => r.EventType == eventType);
        return AuditDetailsSerializer.Deserialize(row.EventType, row.Details);
    }

    [Fact]
    public async Task Retention_job_removes_only_old_security_rows_and_none_when_disabled()
    {
        // Rows are added directly, not through the queue: security rows 11 and 9 days old and an
        // admin row 40 days old, placed around the 10-day cutoff.
        await using (var db = await Factory.CreateDbContextAsync())
        {
            db.SecurityAuditLogs.AddRange(
                new SecurityAuditLog { EventType = "Old", Success = true, UserId = "retention", CreatedOn = DateTimeOffset.UtcNow.AddDays(-11) },
                new SecurityAuditLog { EventType = "New", Success = true, UserId = "retention", CreatedOn = DateTimeOffset.UtcNow.AddDays(-9) });
            db.AdminAuditLogs.Add(new AdminAuditLog { EventType = "OldAdmin", ActorId = "retention", ActorName = "x", TargetType = "User", CreatedOn = DateTimeOffset.UtcNow.AddDays(-40) });
            await db.SaveChangesAsync();
        }

        var disabled = new IdentitySuiteOptions { DashboardOptions = { SecurityEventRetentionDays = 0 } };
        // ActivatorUtilities uses the given options in place of the host's and resolves the other
        // arguments; a null job context is accepted because Execute never reads it.
        await ActivatorUtilities.CreateInstance<AuditRetentionJob>(host.Services, Options.Create(disabled)).Execute(null!, CancellationToken.None);
        await using (var db = await Factory.CreateDbContextAsync())
        {
            Assert.Equal(2, await db.SecurityAuditLogs.CountAsync(x => x.UserId == "retention"));
        }

        // With no extra arguments the host's options apply, so the 10-day retention is used.
        await ActivatorUtilities.CreateInstance<AuditRetentionJob>(host.Services).Execute(null!, CancellationToken.None);

        await using (var db = await Factory.CreateDbContextAsync())
        {
            // Only the 9-day security row is left, while the 40-day admin row survives because the
            // job deletes only security rows.
            Assert.Equal(["New"], await db.SecurityAuditLogs.Where(x => x.UserId == "retention").Select(x => x.EventType).ToListAsync());
            Assert.Equal(1, await db.AdminAuditLogs.CountAsync(x => x.ActorId == "retention"));
        }
    }
}
