// Stand-in for the AspNet.Security.OAuth.Apple package, which is not served here: a plain OAuth 2.0
// scheme on ASP.NET Core's own OAuth handler, pointed at Apple's authorization and token endpoints.
// It registers and challenges; it does not read Apple's user profile.
using Microsoft.AspNetCore.Authentication;
using Microsoft.AspNetCore.Authentication.OAuth;
using Microsoft.Extensions.DependencyInjection;

namespace AspNet.Security.OAuth.Apple;

public class AppleAuthenticationOptions : OAuthOptions
{
    public AppleAuthenticationOptions()
    {
        CallbackPath = "/signin-apple";
        AuthorizationEndpoint = "https://appleid.apple.com/auth/authorize";
        TokenEndpoint = "https://appleid.apple.com/auth/token";
    }
}

public static class AppleAuthenticationExtensions
{
    public static AuthenticationBuilder AddApple(this AuthenticationBuilder builder, string authenticationScheme,
        Action<AppleAuthenticationOptions> configuration)
        => builder.AddOAuth<AppleAuthenticationOptions, OAuthHandler<AppleAuthenticationOptions>>(authenticationScheme, "Apple", configuration);
}
