// Stand-in for Pomelo.Extensions.Caching.MySql, which is not served here: an IDistributedCache over
// a MySQL table with the columns Id, Value, ExpiresAtTime, SlidingExpirationInSeconds and
// AbsoluteExpiration (times in UTC), through MySqlConnector. Expired entries are never returned.
using Microsoft.Extensions.Caching.Distributed;
using Microsoft.Extensions.DependencyInjection;
using MySqlConnector;

namespace Pomelo.Extensions.Caching.MySql;

public class MySqlCacheOptions
{
    public string? ConnectionString { get; set; }
    public string TableName { get; set; } = "";
}

public static class MySqlCachingServicesExtensions
{
    public static IServiceCollection AddDistributedMySqlCache(this IServiceCollection services, Action<MySqlCacheOptions> setupAction)
    {
        var options = new MySqlCacheOptions();
        setupAction(options);
        return services.AddSingleton<IDistributedCache>(new MySqlCache(options));
    }
}

/// <summary>
/// In this stub the 20-minute default sliding window is fixed, and expired rows are skipped by
/// reads but never deleted. Pomelo's MySqlCache takes that default from its options and deletes
/// expired rows on a timed scan.
/// </summary>
public sealed class MySqlCache(MySqlCacheOptions options) : IDistributedCache
{
    private static readonly TimeSpan DefaultSlidingExpiration = TimeSpan.FromMinutes(20);
    private readonly string table = "`" + options.TableName.Replace("`", "``") + "`";

    public byte[]? Get(string key) => GetAsync(key).GetAwaiter().GetResult();

    public async Task<byte[]?> GetAsync(string key, CancellationToken token = default)
    {
        await using var connection = await OpenAsync(token);
        var now = DateTime.UtcNow;
        await using var command = Command(connection,
            $"SELECT Value FROM {table} WHERE Id = @id AND ExpiresAtTime > @now", ("@id", key), ("@now", now));
        var value = (byte[]?)await command.ExecuteScalarAsync(token);
        if (value is not null)
        {
            await SlideAsync(connection, key, now, token);
        }
        return value;
    }

    public void Refresh(string key) => RefreshAsync(key).GetAwaiter().GetResult();

    public async Task RefreshAsync(string key, CancellationToken token = default)
    {
        await using var connection = await OpenAsync(token);
        await SlideAsync(connection, key, DateTime.UtcNow, token);
    }

    public void Remove(string key) => RemoveAsync(key).GetAwaiter().GetResult();

    public async Task RemoveAsync(string key, CancellationToken token = default)
    {
        await using var connection = await OpenAsync(token);
        await using var command = Command(connection, $"DELETE FROM {table} WHERE Id = @id", ("@id", key));
        await command.ExecuteNonQueryAsync(token);
    }

    public void Set(string key, byte[] value, DistributedCacheEntryOptions options) => SetAsync(key, value, options).GetAwaiter().GetResult();

    public async Task SetAsync(string key, byte[] value, DistributedCacheEntryOptions options, CancellationToken token = default)
    {
        var now = DateTime.UtcNow;
        DateTime? absolute = options.AbsoluteExpiration?.UtcDateTime
            ?? (options.AbsoluteExpirationRelativeToNow is { } relative ? now + relative : null);
        TimeSpan? sliding = options.SlidingExpiration ?? (absolute is null ? DefaultSlidingExpiration : null);
        var expiresAt = sliding is { } window ? Earliest(now + window, absolute) : absolute!.Value;
        if (expiresAt <= now)
        {
            throw new ArgumentOutOfRangeException(nameof(options), "The absolute expiration value must be in the future.");
        }

        await using var connection = await OpenAsync(token);
        await using var command = Command(connection,
            $"INSERT INTO {table} (Id, Value, ExpiresAtTime, SlidingExpirationInSeconds, AbsoluteExpiration) " +
            "VALUES (@id, @value, @expiresAt, @sliding, @absolute) ON DUPLICATE KEY UPDATE Value = @value, " +
            "ExpiresAtTime = @expiresAt, SlidingExpirationInSeconds = @sliding, AbsoluteExpiration = @absolute",
            ("@id", key), ("@value", value), ("@expiresAt", expiresAt),
            ("@sliding", (long?)sliding?.TotalSeconds), ("@absolute", absolute));
        await command.ExecuteNonQueryAsync(token);
    }

    private async Task SlideAsync(MySqlConnection connection, string key, DateTime now, CancellationToken token)
    {
        await using var command = Command(connection,
            $"UPDATE {table} SET ExpiresAtTime = CASE WHEN AbsoluteExpiration IS NOT NULL AND " +
            "AbsoluteExpiration < DATE_ADD(@now, INTERVAL SlidingExpirationInSeconds SECOND) THEN AbsoluteExpiration " +
            "ELSE DATE_ADD(@now, INTERVAL SlidingExpirationInSeconds SECOND) END " +
            "WHERE Id = @id AND SlidingExpirationInSeconds IS NOT NULL AND ExpiresAtTime > @now",
            ("@id", key), ("@now", now));
        await command.ExecuteNonQueryAsync(token);
    }

    private static DateTime Earliest(DateTime value, DateTime? limit) => limit is { } l && l < value ? l : value;

    private async Task<MySqlConnection> OpenAsync(CancellationToken token)
    {
        var connection = new MySqlConnection(options.ConnectionString);
        await connection.OpenAsync(token);
        return connection;
    }

    private static MySqlCommand Command(MySqlConnection connection, string sql, params (string Name, object? Value)[] parameters)
    {
        var command = new MySqlCommand(sql, connection);
        foreach (var (name, value) in parameters)
        {
            command.Parameters.AddWithValue(name, value ?? DBNull.Value);
        }
        return command;
    }
}
