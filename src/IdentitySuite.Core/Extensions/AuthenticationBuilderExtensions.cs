/*
 * Registers an external OAuth sign-in scheme for each enabled entry in the login-provider list,
 * using the provider constant as the scheme name. Entries are filtered to those with Enable set
 * and sorted by Order before registration. Every handler signs into Identity's external cookie
 * scheme and sets the same correlation-cookie policy, so the login flow can round-trip through the
 * provider. The stored ClientId and ClientSecret are mapped onto whatever each handler's options
 * call its credentials.
 */
using AspNet.Security.OAuth.Apple;
using AspNet.Security.OAuth.GitHub;
using AspNet.Security.OAuth.Instagram;
using AspNet.Security.OAuth.LinkedIn;
using IdentitySuite.Abstractions.Constants;
using IdentitySuite.Abstractions.Models.Options;
using Microsoft.AspNetCore.Authentication;
using Microsoft.AspNetCore.Authentication.Google;
using Microsoft.AspNetCore.Authentication.Facebook;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Identity;
using Microsoft.AspNetCore.Authentication.MicrosoftAccount;
using Microsoft.AspNetCore.Authentication.Twitter;
using Microsoft.Extensions.DependencyInjection;

namespace IdentitySuite.Core.Extensions;

public static class AuthenticationBuilderExtensions
{
    public static AuthenticationBuilder AddExternalLoginProviders(this AuthenticationBuilder builder,
        List<LoginProvider> loginProviders)
    {
        // A null list registers nothing instead of throwing; disabled entries are dropped and the
        // rest are added in ascending Order.
        var providers = loginProviders?
            .Where(p => p.Enable)
            .OrderBy(p => p.Order)
            .ToList() ?? [];

        foreach (var provider in providers)
        {
            // With no default case, a name matching none of these constants is skipped silently.
            switch (provider.Name)
            {
                case AuthenticationProvider.Google:
                    // The scheme name is the provider constant itself, so challenges elsewhere
                    // must use the same string.
                    builder.AddGoogle(AuthenticationProvider.Google, options =>
                    {
                        options.ClientId = provider.ClientId;
                        options.ClientSecret = provider.ClientSecret;
                        // The external login result goes into Identity's external cookie, where
                        // the Identity sign-in flow picks it up after the callback.
                        options.SignInScheme = IdentityConstants.ExternalScheme;
                        // The provider's callback reaches the site as a cross-site request, so the
                        // correlation cookie needs SameSite=None to be sent; browsers accept None
                        // only on Secure cookies, hence SecurePolicy Always.
                        options.CorrelationCookie.SameSite = SameSiteMode.None;
                        options.CorrelationCookie.SecurePolicy = CookieSecurePolicy.Always;
                        // HttpOnly keeps the cookie away from page scripts.
                        options.CorrelationCookie.HttpOnly = true;
                        // IsEssential lets the cookie be written even when a cookie-consent policy
                        // has not been accepted, so the login can still complete.
                        options.CorrelationCookie.IsEssential = true;
                    });
                    break;
                case AuthenticationProvider.Facebook:
                    builder.AddFacebook(AuthenticationProvider.Facebook, options =>
                    {
                        // The Facebook handler calls its credentials AppId and AppSecret, so the
                        // stored client id and secret are mapped onto them.
                        options.AppId = provider.ClientId;
                        options.AppSecret = provider.ClientSecret;
                        options.SignInScheme = IdentityConstants.ExternalScheme;
                        options.CorrelationCookie.SameSite = SameSiteMode.None;
                        options.CorrelationCookie.SecurePolicy = CookieSecurePolicy.Always;
                        options.CorrelationCookie.HttpOnly = true;
                        options.CorrelationCookie.IsEssential = true;
                    });
                    break;
                case AuthenticationProvider.Microsoft:
                    // Uses the same stored credentials and cookie settings as the other providers,
                    // registered under the Microsoft constant.
                    builder.AddMicrosoftAccount(AuthenticationProvider.Microsoft, options =>
                    {
                        options.ClientId = provider.ClientId;
                        options.ClientSecret = provider.ClientSecret;
                        options.SignInScheme = IdentityConstants.ExternalScheme;
                        options.CorrelationCookie.SameSite = SameSiteMode.None;
                        options.CorrelationCookie.SecurePolicy = CookieSecurePolicy.Always;
                        options.CorrelationCookie.HttpOnly = true;
                        options.CorrelationCookie.IsEssential = true;
                    });
                    break;
                case AuthenticationProvider.Twitter:
                    builder.AddTwitter(AuthenticationProvider.Twitter, options =>
                    {
                        // Twitter's handler uses OAuth 1.0a, so the stored pair becomes
                        // ConsumerKey and ConsumerSecret.
                        options.ConsumerKey = provider.ClientId;
                        options.ConsumerSecret = provider.ClientSecret;
                        options.SignInScheme = IdentityConstants.ExternalScheme;
                        options.CorrelationCookie.SameSite = SameSiteMode.None;
                        options.CorrelationCookie.SecurePolicy = CookieSecurePolicy.Always;
                        options.CorrelationCookie.HttpOnly = true;
                        options.CorrelationCookie.IsEssential = true;
                    });
                    break;
                case AuthenticationProvider.GitHub:
                    // Registered through the aspnet-contrib GitHub handler rather than a built-in
                    // Microsoft package.
                    builder.AddGitHub(AuthenticationProvider.GitHub, options =>
                    {
                        options.ClientId = provider.ClientId;
                        options.ClientSecret = provider.ClientSecret;
                        options.SignInScheme = IdentityConstants.ExternalScheme;
                        options.CorrelationCookie.SameSite = SameSiteMode.None;
                        options.CorrelationCookie.SecurePolicy = CookieSecurePolicy.Always;
                        options.CorrelationCookie.HttpOnly = true;
                        options.CorrelationCookie.IsEssential = true;
                    });
                    break;
                case AuthenticationProvider.Instagram:
                    // Also an aspnet-contrib handler, configured the same way as the others.
                    builder.AddInstagram(AuthenticationProvider.Instagram, options =>
                    {
                        options.ClientId = provider.ClientId;
                        options.ClientSecret = provider.ClientSecret;
                        options.SignInScheme = IdentityConstants.ExternalScheme;
                        options.CorrelationCookie.SameSite = SameSiteMode.None;
                        options.CorrelationCookie.SecurePolicy = CookieSecurePolicy.Always;
                        options.CorrelationCookie.HttpOnly = true;
                        options.CorrelationCookie.IsEssential = true;
                    });
                    break;
                case AuthenticationProvider.LinkedIn:
                    // Another aspnet-contrib handler, configured with the same settings.
                    builder.AddLinkedIn(AuthenticationProvider.LinkedIn, options =>
                    {
                        options.ClientId = provider.ClientId;
                        options.ClientSecret = provider.ClientSecret;
                        options.SignInScheme = IdentityConstants.ExternalScheme;
                        options.CorrelationCookie.SameSite = SameSiteMode.None;
                        options.CorrelationCookie.SecurePolicy = CookieSecurePolicy.Always;
                        options.CorrelationCookie.HttpOnly = true;
                        options.CorrelationCookie.IsEssential = true;
                    });
                    break;
                case AuthenticationProvider.Apple:
                    builder.AddApple(AuthenticationProvider.Apple, options =>
                    {
                        options.ClientId = provider.ClientId;
                        // The stored secret string is used as Apple's client secret exactly as
                        // stored.
                        options.ClientSecret = provider.ClientSecret;
                        options.SignInScheme = IdentityConstants.ExternalScheme;
                        options.CorrelationCookie.SameSite = SameSiteMode.None;
                        options.CorrelationCookie.SecurePolicy = CookieSecurePolicy.Always;
                        options.CorrelationCookie.HttpOnly = true;
                        options.CorrelationCookie.IsEssential = true;
                    });
                    break;
            }
        }

        // Returns the same builder so registration calls can be chained.
        return builder;
    }
}
