/*
 * Stores and reads session values as UTF-8 JSON bytes, using the same serializer settings both
 * ways so property names round-trip unchanged. Client data is read under a fixed key.
 */
using IdentitySuite.Abstractions.Constants;
using IdentitySuite.Abstractions.Models;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Text.Unicode;

namespace IdentitySuite.Core.Extensions;

public static class SessionExtensions
{
    public static void SetValue<T>(this ISession session, string key, T value)
    {
        session.Set(key, Encoding.UTF8.GetBytes(JsonSerializer.Serialize(value, GetJsonSerializerOptions())));
    }

    public static T? GetValue<T>(this ISession session, string key)
    {
        // A null key returns the type's default without reaching the session; a key that was never
        // set also returns default.
        if (key is null)
            return default;

        var value = session.Get(key);
        return value == null ? default : JsonSerializer.Deserialize<T>(Encoding.UTF8.GetString(value), GetJsonSerializerOptions());
    }

    public static ClientSessionData? GetClientData(this ISession session)
        => session.GetValue<ClientSessionData?>(ApplicationSession.ClientSessionData);

    private static JsonSerializerOptions GetJsonSerializerOptions()
    {
        // A new options instance is built on every call.
        return new JsonSerializerOptions
        {
            // Preserve original property names when deserializing session objects
            PropertyNamingPolicy = null,
            WriteIndented = true,
            AllowTrailingCommas = true,
            DefaultIgnoreCondition = JsonIgnoreCondition.WhenWritingNull
        };
    }
}
