using System.Net;
using Microsoft.AspNetCore.Http;

namespace IdentitySuite.Core.Extensions;

/// <summary>
/// Extension methods for <see cref="HttpContext"/> and <see cref="HttpRequest"/>.
/// </summary>
public static class HttpContextExtensions
{
    /// <summary>
    /// Determines whether the request originates from the local machine.
    /// </summary>
    /// <returns>
    /// <c>true</c> if the remote and local IP addresses are the same, loopback, or unavailable (e.g. behind a proxy); otherwise <c>false</c>.
    /// </returns>
    public static bool IsLocal(this HttpRequest request)
    {
        IPAddress? remote = request.HttpContext.Connection.RemoteIpAddress;
        IPAddress? local = request.HttpContext.Connection.LocalIpAddress;

        if (remote == null || local == null)
        {
            return true; // App behind proxy, Ip is unknown
        }

        if (remote.Equals(local))
        {
            return true; // local app
        }

        if (IPAddress.IsLoopback(remote))
        {
            return true; // local loopback (127.0.0.1 or ::1)
        }

        return false;
    }

    /// <summary>
    /// Validates that the current request contains a valid, local <c>ReturnUrl</c> query parameter.
    /// </summary>
    /// <param name="httpContext">The HTTP context.</param>
    /// <param name="dictionary">
    /// When the method returns <c>true</c>, contains the parsed key-value pairs from the <c>ReturnUrl</c> query string.
    /// </param>
    /// <returns>
    /// <c>true</c> if <c>ReturnUrl</c> is present, relative, not the root, and has non-empty parsed contents;
    /// otherwise <c>false</c>.
    /// </returns>
    /// <remarks>
    /// Also handles the known <c>connect/authorize</c> and <c>Account/Manage</c> paths by stripping the leading
    /// path up to the first <c>?</c>.
    /// </remarks>
    public static bool ValidateReturnUrl(this HttpContext httpContext, out Dictionary<string, string> dictionary)
    {
        dictionary = [];

        if (!httpContext.Request.Query.TryGetValue("ReturnUrl", out var returnUrlValues))
        {
            return false; // Return Url not present
        }

        string returnUrl = returnUrlValues.ToString();

        if (returnUrl.Equals("/"))
        {
            return false; // Return Url points to root
        }

        if (!Uri.TryCreate(returnUrl, UriKind.Relative, out _))
        {
            return false; // Not a local relative URL
        }

        if (returnUrl.StartsWith("/connect/authorize?", StringComparison.OrdinalIgnoreCase) ||
            returnUrl.StartsWith("/Account/Manage?", StringComparison.OrdinalIgnoreCase))
        {
            int queryStart = returnUrl.IndexOf('?') + 1; // +1 to skip the '?' character itself
            returnUrl = returnUrl[queryStart..];
        }

        string[] keyValuePairs = returnUrl.Split('&', StringSplitOptions.RemoveEmptyEntries);

        foreach (string pair in keyValuePairs)
        {
            string[] keyValue = pair.Split('=', 2);
            if (keyValue.Length == 2)
            {
                // Each key and value is decoded after the split, so encoded '&' and '=' stay in their value.
                dictionary[WebUtility.UrlDecode(keyValue[0])] = WebUtility.UrlDecode(keyValue[1]);
            }
        }

        return dictionary.Count > 0;
    }

    /// <summary>
    /// Gets the application's base URI including path base, for example <c>scheme://host/path-base/</c>.
    /// </summary>
    /// <returns>The base URI string ending with a trailing slash.</returns>
    public static string GetBaseUri(this HttpContext httpContext)
    {
        var request = httpContext.Request;

        return $"{request.Scheme}://{request.Host}{request.PathBase}/";
    }
}
