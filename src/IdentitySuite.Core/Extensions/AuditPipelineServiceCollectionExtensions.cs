/*
 * Registers the audit pipeline services and a Quartz job that removes aged audit entries on a
 * fixed daily schedule.
 */
using IdentitySuite.Abstractions.Interfaces;
using IdentitySuite.Core.Services;
using Microsoft.Extensions.DependencyInjection;
using Quartz;

namespace IdentitySuite.Core.Extensions;

public static class AuditPipelineServiceCollectionExtensions
{
    public static IServiceCollection AddAuditPipeline(this IServiceCollection services)
    {
        // Singleton, so one AuditChannel instance is shared by every service that resolves it from
        // the container.
        services.AddSingleton<AuditChannel>();
        services.AddSingleton<IAuditService, AuditService>();
        services.AddHostedService<AuditBackgroundWorker>();
        return services;
    }

    /// <summary>
    /// Registers the Quartz job that purges aged audit log entries once per day.
    /// </summary>
    public static IServiceCollection AddAuditRetentionJob(this IServiceCollection services)
    {
        services.AddQuartz(quartz =>
        {
            // AuditRetentionJob.Key links this job to the trigger below through ForJob.
            quartz.AddJob<AuditRetentionJob>(job => job
                .WithIdentity(AuditRetentionJob.Key)
                .WithDescription("Deletes SecurityAuditLog records beyond the configured retention window.")
                .StoreDurably());

            quartz.AddTrigger(trigger => trigger
                .ForJob(AuditRetentionJob.Key)
                .WithIdentity("AuditRetentionTrigger", "Dashboard")
                .WithDescription("Runs every 24 hours, starting 30 seconds after server start")
                .WithSimpleSchedule(x => x
                    .WithInterval(TimeSpan.FromHours(24))
                    .RepeatForever())
                .StartAt(DateTimeOffset.UtcNow.AddSeconds(30)));
        });

        return services;
    }
}
