/*
 * Quartz job that removes aged security audit rows in one set-based delete and never touches the
 * admin audit table; Quartz will not start a second run while one is still going.
 */
using IdentitySuite.Abstractions.Models.Options;
using IdentitySuite.Core.Data.DbContexts;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Options;
using Quartz;

namespace IdentitySuite.Core.Services;

/// <summary>
/// Deletes the SecurityAuditLog rows older than <see cref="DashboardOptions.SecurityEventRetentionDays"/>;
/// 0 or a negative value deletes none.
/// </summary>
[DisallowConcurrentExecution]
public sealed class AuditRetentionJob(
    IDbContextFactory<ApplicationDbContext> dbContextFactory,
    IOptions<IdentitySuiteOptions> options,
    ILogger<AuditRetentionJob> logger) : IJob
{
    public static readonly JobKey Key = new(nameof(AuditRetentionJob), "Dashboard");

    public async ValueTask Execute(IJobExecutionContext context, CancellationToken cancellationToken)
    {
        var retentionDays = options.Value.DashboardOptions.SecurityEventRetentionDays;
        if (retentionDays <= 0)
        {
            return;
        }

        // With 10 days, a run at noon UTC removes rows created before noon ten days earlier; a row
        // stamped exactly at the cutoff is kept.
        var cutoff = DateTimeOffset.UtcNow.AddDays(-retentionDays);
        await using var dbContext = await dbContextFactory.CreateDbContextAsync(cancellationToken);
        // ExecuteDeleteAsync sends one DELETE without loading the rows, and the row count it
        // returns is what gets logged.
        var deleted = await dbContext.SecurityAuditLogs
            .Where(x => x.CreatedOn < cutoff)
            .ExecuteDeleteAsync(cancellationToken);
        logger.LogInformation("Deleted {Count} security audit rows older than {Cutoff}.", deleted, cutoff);
    }
}
