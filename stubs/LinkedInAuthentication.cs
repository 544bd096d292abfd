// Stand-in for the AspNet.Security.OAuth.LinkedIn package, which is not served here: a plain OAuth 2.0
// scheme on ASP.NET Core's own OAuth handler, pointed at LinkedIn's authorization and token endpoints.
// It registers and challenges; it does not read LinkedIn's user profile.
using Microsoft.AspNetCore.Authentication;
using Microsoft.AspNetCore.Authentication.OAuth;
using Microsoft.Extensions.DependencyInjection;

namespace AspNet.Security.OAuth.LinkedIn;

public class LinkedInAuthenticationOptions : OAuthOptions
{
    public LinkedInAuthenticationOptions()
    {
        CallbackPath = "/signin-linkedin";
        AuthorizationEndpoint = "https://www.linkedin.com/oauth/v2/authorization";
        TokenEndpoint = "https://www.linkedin.com/oauth/v2/accessToken";
    }
}

public static class LinkedInAuthenticationExtensions
{
    public static AuthenticationBuilder AddLinkedIn(this AuthenticationBuilder builder, string authenticationScheme,
        Action<LinkedInAuthenticationOptions> configuration)
        => builder.AddOAuth<LinkedInAuthenticationOptions, OAuthHandler<LinkedInAuthenticationOptions>>(authenticationScheme, "LinkedIn", configuration);
}
