using AspNet.Security.OAuth.Apple;
using AspNet.Security.OAuth.GitHub;
using AspNet.Security.OAuth.Instagram;
using AspNet.Security.OAuth.LinkedIn;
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
        var providers = loginProviders?
            .Where(p => p.Enable)
            .OrderBy(p => p.Order)
            .ToList() ?? [];

        foreach (var provider in providers)
        {
            switch (provider.Name)
            {
                case "Google":
                    builder.AddGoogle("Google", options =>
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
                case "Facebook":
                    builder.AddFacebook("Facebook", options =>
                    {
                        options.AppId = provider.ClientId;
                        options.AppSecret = provider.ClientSecret;
                        options.SignInScheme = IdentityConstants.ExternalScheme;
                        options.CorrelationCookie.SameSite = SameSiteMode.None;
                        options.CorrelationCookie.SecurePolicy = CookieSecurePolicy.Always;
                        options.CorrelationCookie.HttpOnly = true;
                        options.CorrelationCookie.IsEssential = true;
                    });
                    break;
                case "Microsoft":
                    builder.AddMicrosoftAccount("Microsoft", options =>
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
                case "Twitter":
                    builder.AddTwitter("Twitter", options =>
                    {
                        options.ConsumerKey = provider.ClientId;
                        options.ConsumerSecret = provider.ClientSecret;
                        options.SignInScheme = IdentityConstants.ExternalScheme;
                        options.CorrelationCookie.SameSite = SameSiteMode.None;
                        options.CorrelationCookie.SecurePolicy = CookieSecurePolicy.Always;
                        options.CorrelationCookie.HttpOnly = true;
                        options.CorrelationCookie.IsEssential = true;
                    });
                    break;
                case "GitHub":
                    builder.AddGitHub("GitHub", options =>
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
                case "Instagram":
                    builder.AddInstagram("Instagram", options =>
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
                case "LinkedIn":
                    builder.AddLinkedIn("LinkedIn", options =>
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
                case "Apple":
                    builder.AddApple("Apple", options =>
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
            }
        }

        return builder;
    }
}
