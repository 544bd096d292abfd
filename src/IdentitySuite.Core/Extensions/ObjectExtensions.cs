using System.Text.Json;

namespace IdentitySuite.Core.Extensions;

/// <summary>
/// Provides extension methods for object manipulation.
/// </summary>
public static class ObjectExtensions
{
    /// <summary>
    /// Creates a deep clone of the object using JSON serialization.
    /// </summary>
    /// <typeparam name="T">The type of the object to clone.</typeparam>
    /// <param name="obj">The object to clone.</param>
    /// <returns>The deep-cloned object.</returns>
    public static T? Clone<T>(this T? obj)
    {
        if (obj is null)
        {
            return default;
        }

        return JsonSerializer.Deserialize<T>(JsonSerializer.Serialize(obj));
    }

    /// <summary>
    /// Computes the hash code of the JSON serialization of the object, or 0 when <paramref name="obj"/> is null.
    /// </summary>
    /// <typeparam name="T">The type of the object.</typeparam>
    /// <param name="obj">The object to hash.</param>
    /// <returns>The hash code.</returns>
    public static int CalculateHash<T>(this T? obj)
    {
        return obj is null ? 0 : JsonSerializer.Serialize(obj).GetHashCode();
    }
}
