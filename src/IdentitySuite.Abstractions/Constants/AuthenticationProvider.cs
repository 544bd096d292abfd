namespace IdentitySuite.Abstractions.Constants;

/// <summary>
/// Represents the supported authentication providers in IdentitySuite
/// </summary>
public static class AuthenticationProvider
{
    #region Provider Names

    /// <summary>
    /// Gets the name of Google identity provider
    /// </summary>
    public const string Google = nameof(Google);

    /// <summary>
    /// Gets the name of Facebook identity provider
    /// </summary>
    public const string Facebook = nameof(Facebook);

    /// <summary>
    /// Gets the name of Microsoft identity provider
    /// </summary>
    public const string Microsoft = nameof(Microsoft);

    /// <summary>
    /// Gets the name of Twitter identity provider
    /// </summary>
    public const string Twitter = nameof(Twitter);

    /// <summary>
    /// Gets the name of GitHub identity provider
    /// </summary>
    public const string GitHub = nameof(GitHub);

    /// <summary>
    /// Gets the name of Instagram identity provider
    /// </summary>
    public const string Instagram = nameof(Instagram);

    /// <summary>
    /// Gets the name of LinkedIn identity provider
    /// </summary>
    public const string LinkedIn = nameof(LinkedIn);

    /// <summary>
    /// Gets the name of Apple identity provider
    /// </summary>
    public const string Apple = nameof(Apple);

    #endregion

    #region Urls

    /// <summary>
    /// Gets the authorization url (Google)
    /// </summary>
    public const string GoogleUrl = "https://accounts.google.com";

    /// <summary>
    /// Gets the authorization url (Facebook)
    /// </summary>
    public const string FacebookUrl = "https://www.facebook.com";

    /// <summary>
    /// Gets the authorization url (Microsoft)
    /// </summary>
    public const string MicrosoftUrl = "https://login.microsoftonline.com";

    /// <summary>
    /// Gets the authorization url (Twitter)
    /// </summary>
    public const string TwitterUrl = "https://api.twitter.com";

    /// <summary>
    /// Gets the authorization url (GitHub)
    /// </summary>
    public const string GitHubUrl = "https://github.com";

    /// <summary>
    /// Gets the authorization url (Instagram)
    /// </summary>
    public const string InstagramUrl = "https://api.instagram.com";

    /// <summary>
    /// Gets the authorization url (Linkedin)
    /// </summary>
    public const string LinkedInUrl = "https://www.linkedin.com";

    /// <summary>
    /// Gets the authorization url (Apple)
    /// </summary>
    public const string AppleUrl = "https://appleid.apple.com";
    #endregion
}
