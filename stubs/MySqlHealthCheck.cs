// Stand-in for AspNetCore.HealthChecks.MySql, whose only served version looks for a type that
// MySqlConnector 2 no longer has and so always reports Unhealthy: a check that opens a connection
// with MySqlConnector and runs SELECT 1.
using Microsoft.Extensions.Diagnostics.HealthChecks;
using MySqlConnector;

namespace Microsoft.Extensions.DependencyInjection;

public static class MySqlHealthCheckBuilderExtensions
{
    public static IHealthChecksBuilder AddMySql(this IHealthChecksBuilder builder, string connectionString)
        => builder.AddAsyncCheck("mysql", async cancellationToken =>
        {
            try
            {
                await using var connection = new MySqlConnection(connectionString);
                await connection.OpenAsync(cancellationToken);
                await using var command = new MySqlCommand("SELECT 1", connection);
                await command.ExecuteScalarAsync(cancellationToken);
                return HealthCheckResult.Healthy();
            }
            catch (Exception ex)
            {
                return HealthCheckResult.Unhealthy(ex.Message, ex);
            }
        });
}
