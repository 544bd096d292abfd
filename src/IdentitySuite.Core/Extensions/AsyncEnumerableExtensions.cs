/*
 * Materializes or probes an IAsyncEnumerable directly through its enumerator, disposing the
 * enumerator when done.
 */
namespace IdentitySuite.Core.Extensions;

public static class AsyncEnumerableExtensions
{
    public static async Task<List<T>> ToListAsync<T>(this IAsyncEnumerable<T> source)
    {
        ArgumentNullException.ThrowIfNull(source);

        var list = new List<T>();

        // await using disposes the enumerator even if MoveNextAsync throws.
        await using var enumerator = source.GetAsyncEnumerator();

        while (await enumerator.MoveNextAsync())
        {
            list.Add(enumerator.Current);
        }

        return list;
    }

    public static async Task<bool> AnyAsync<T>(this IAsyncEnumerable<T> source)
    {
        ArgumentNullException.ThrowIfNull(source);

        await using var enumerator = source.GetAsyncEnumerator();
        // Pulls at most one element, so an infinite or expensive sequence is not drained.
        return await enumerator.MoveNextAsync();
    }
}
