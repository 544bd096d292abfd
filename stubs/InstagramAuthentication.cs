// Stand-in for the AspNet.Security.OAuth.Instagram package, which is not served here: a plain OAuth 2.0
// scheme on ASP.NET Core's own OAuth handler, pointed at Instagram's authorization and token endpoints.
// It registers and challenges; it does not read Instagram's user profile.
using Microsoft.AspNetCore.Authentication;
using Microsoft.AspNetCore.Authentication.OAuth;
using Microsoft.Extensions.DependencyInjection;

namespace AspNet.Security.OAuth.Instagram;

public class InstagramAuthenticationOptions : OAuthOptions
{
    public InstagramAuthenticationOptions()
    {
        CallbackPath = "/signin-instagram";
        AuthorizationEndpoint = "https://api.instagram.com/oauth/authorize";
        TokenEndpoint = "https://api.instagram.com/oauth/access_token";
    }
}

public static class InstagramAuthenticationExtensions
{
    public static AuthenticationBuilder AddInstagram(this AuthenticationBuilder builder, string authenticationScheme,
        Action<InstagramAuthenticationOptions> configuration)
        => builder.AddOAuth<InstagramAuthenticationOptions, OAuthHandler<InstagramAuthenticationOptions>>(authenticationScheme, "Instagram", configuration);
}
