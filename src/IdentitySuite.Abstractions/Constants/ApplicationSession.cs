namespace IdentitySuite.Abstractions.Constants;

/// <summary>
/// Represents the application session state
/// </summary>
public static class ApplicationSession
{
    /// <summary>
    /// Gets the default client name 
    /// </summary>
    public const string ClientDefaultName = "__client-default-identitysuite__";

    /// <summary>
    /// Gets the session key for client session data
    /// </summary>
    public const string ClientSessionData = "ClientSessionData";

    /// <summary>
    /// Gets the filename of default theme custom CSS
    /// </summary>
    public const string DefaultClientCssFile = $"{ClientDefaultName}.min.css";

    /// <summary>
    /// Gets the default client consent view customized file
    /// </summary>
    public const string DefaultClientConsentFile = $"{ClientDefaultName}.consent";

    /// <summary>
    /// Gets the filename of default theme logo
    /// </summary>
    public const string DefaultClientLogo = "_content/IdentitySuite/img/IdentitySuite.svg";
}
