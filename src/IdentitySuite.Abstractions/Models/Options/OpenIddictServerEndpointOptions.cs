/*
 * Holds one optional delegate per server endpoint; each property stays null until code assigns a
 * handler, and nothing here checks that any are set.
 */
using IdentitySuite.Abstractions.Endpoints;

namespace IdentitySuite.Abstractions.Models.Options;

/// <summary>
/// A container holding the configured OpenIddict server endpoint delegates.
/// </summary>
public class OpenIddictServerEndpointOptions
{
    public AuthorizeEndpointDelegate? AuthorizeEndpoint { get; set; }
    public ConsentEndpointDelegate? ConsentEndpoint { get; set; }
    public UserInfoEndpointDelegate? UserInfoEndpoint { get; set; }
    public TokenEndpointDelegate? TokenEndpoint { get; set; }
    /// <summary>
    /// Verify and logout each have separate Get and Post delegates, so each one must be assigned on
    /// its own.
    /// </summary>
    public VerifyGetEndpointDelegate? VerifyGetEndpoint { get; set; }
    public VerifyPostEndpointDelegate? VerifyPostEndpoint { get; set; }
    public LogoutGetEndpointDelegate? LogoutGetEndpoint { get; set; }
    public LogoutPostEndpointDelegate? LogoutPostEndpoint { get; set; }
}
