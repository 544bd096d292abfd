using IdentitySuite.Abstractions.Models.Options;
using IdentitySuite.EntityFrameworkCore.MySql;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Storage;
using MySqlConnector;

namespace IdentitySuite.Tests;

/// <summary>
/// A fresh database on the server named by the IDENTITYSUITE_MYSQL setting, for one test class.
/// </summary>
public static class TestDatabase
{
    public static string Server => Environment.GetEnvironmentVariable("IDENTITYSUITE_MYSQL")
        ?? "Server=127.0.0.1;Port=3306;User ID=identitysuite;Password=identitysuite;";

    public static async Task<IdentitySuiteOptions> CreateAsync(string name)
    {
        await DropAsync(name);
        await new MySqlDbStoreConfigurator().EnsureCreatedAsync(Server, name, CancellationToken.None);
        return new IdentitySuiteOptions
        {
            Database = { ConnectionStrings = new ConnectionStrings { MySqlConnection = new MySqlConnectionStringBuilder(Server) { Database = name }.ConnectionString } }
        };
    }

    public static async Task DropAsync(string name)
    {
        await using var connection = new MySqlConnection(Server);
        await connection.OpenAsync();
        await new MySqlCommand($"DROP DATABASE IF EXISTS `{name}`", connection).ExecuteNonQueryAsync();
    }

    public static Task CreateTablesAsync(DbContext context) => context.GetService<IRelationalDatabaseCreator>().CreateTablesAsync();
}
