using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.CookiePolicy;
using Microsoft.AspNetCore.Http;
using System.Text.RegularExpressions;

namespace IdentitySuite.Core.Extensions;

/// <summary>
/// Extension methods for <see cref="CookiePolicyOptions" />.
/// </summary>
public static partial class CookiePolicyOptionsExtensions
{
    /// <summary>
    /// Adjusts the SameSite-policy for incompatible clients.
    /// </summary>
    /// <returns>
    /// The original <paramref name="options" /> instance so that additional calls can be chained.
    /// </returns>
    public static CookiePolicyOptions UseLegacySameSiteCompatibility(this CookiePolicyOptions options)
    {
        options.OnAppendCookie = cookieContext =>
        {
            AdjustSameSite(cookieContext.Context, cookieContext.CookieOptions);
        };
        options.OnDeleteCookie = cookieContext =>
        {
            AdjustSameSite(cookieContext.Context, cookieContext.CookieOptions);
        };

        return options;
    }

    private static void AdjustSameSite(HttpContext context, CookieOptions options)
    {
        if (options.SameSite != SameSiteMode.None)
        {
            return;
        }

        if (IsLegacyBrowser(context.Request.Headers.UserAgent.ToString()))
        {
            options.SameSite = SameSiteMode.Unspecified;
        }
    }

    private static bool IsLegacyBrowser(string userAgent)
    {
        if (string.IsNullOrEmpty(userAgent))
        {
            return false;
        }

        // Clients that break with 'SameSite=None':
        // all iOS 12 browsers, Safari on macOS 10.14 and UC Browser older than 12.13.2.

        // iOS 12
        if (userAgent.Contains("CPU iPhone OS 12") || userAgent.Contains("iPad; CPU OS 12"))
        {
            return true;
        }

        // Safari on macOS 10.14
        if (userAgent.Contains("Safari") &&
            userAgent.Contains("Macintosh; Intel Mac OS X 10_14") && userAgent.Contains("Version/"))
        {
            return true;
        }

        // UC older than 12.13.2
        if (userAgent.Contains("UCBrowser/"))
        {
            Match ucMatch = UCBrowser().Match(userAgent);
            if (ucMatch.Success &&
                int.TryParse(ucMatch.Groups[1].Value, out int major) &&
                int.TryParse(ucMatch.Groups[2].Value, out int minor) &&
                int.TryParse(ucMatch.Groups[3].Value, out int patch))
            {
                if (major < 12 ||
                    (major == 12 && minor < 13) ||
                    (major == 12 && minor == 13 && patch < 2))
                {
                    return true;
                }
            }
        }

        return false;
    }

    [GeneratedRegex("UCBrowser/(\\d+)\\.(\\d+)\\.(\\d+)")]
    private static partial Regex UCBrowser();
}
