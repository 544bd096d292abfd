using Microsoft.AspNetCore.Components;

namespace IdentitySuite.Core.Extensions;

/// <summary>
/// Extension methods for validating local URLs in Blazor components.
/// </summary>
public static class NavigationManagerExtensions
{
    /// <summary>
    /// Determines whether the specified URL is a valid local URL within the application.
    /// </summary>
    /// <param name="navigationManager">The navigation manager instance.</param>
    /// <param name="url">The URL to validate.</param>
    /// <returns><c>true</c> if the URL is a valid local URL; otherwise, <c>false</c>.</returns>
    /// <remarks>
    /// Valid local URLs are those that start with '/' (absolute path) or '~/' (tilde-prefixed path),
    /// do not contain control characters, and do not start with '//' or backslash.
    /// </remarks>
    public static bool IsLocalUrl(this NavigationManager navigationManager, string url)
    {
        if (string.IsNullOrEmpty(url))
        {
            return false;
        }
        // Starts with "/" or "~"
        return (url[0] == '/' && IsValidLocalUrl(url.AsSpan(1))) || (url[0] == '~' && url.Length > 1 && url[1] == '/' && IsValidLocalUrl(url.AsSpan(2)));
    }

    private static bool IsValidLocalUrl(ReadOnlySpan<char> urlSpan)
    {
        if (urlSpan.Length == 0)
        {
            return true;
        }

        if (urlSpan[0] == '/' || urlSpan[0] == '\\')
        {
            // Url is "//" or "/\"
            return false;
        }

        // Url starts with "/" and the second char is not "/" or "\"

        return !HasControlCharacter(urlSpan);
    }

    private static bool HasControlCharacter(ReadOnlySpan<char> readOnlySpan)
    {
        for (int i = 0; i < readOnlySpan.Length; i++)
        {
            if (char.IsControl(readOnlySpan[i]))
            {
                return true;
            }
        }

        return false;
    }
}
