using System.Text.Json.Serialization;
using OpenIddict.Abstractions;

namespace IdentitySuite.Abstractions.Models.Endpoints;

/// <summary>
/// Represents the structure of the <c>claims</c> parameter as defined by OpenID Connect
/// Core Section 5.5. The claims parameter allows a client to request specific claims to
/// be returned in either the ID Token or UserInfo Response, with optional indication
/// that specific claims are essential for the client's purposes.
/// </summary>
public sealed class ClaimsRequestPayload
{
    /// <summary>
    /// Claims requested to be returned in the UserInfo response.
    /// </summary>
    [JsonPropertyName("userinfo")]
    public Dictionary<string, ClaimRequest> UserInfoClaims { get; init; } = [];

    /// <summary>
    /// Claims requested to be returned in the ID Token.
    /// </summary>
    [JsonPropertyName("id_token")]
    public Dictionary<string, ClaimRequest> IdTokenClaims { get; init; } = [];

    /// <summary>
    /// The set of OAuth 2.0 scopes that were requested during the authorization flow.
    /// Used as an additional source of granted scopes when building the effective claims request,
    /// as described in OpenID Connect Core Sections 5.4 and 5.5.
    /// </summary>
    [JsonIgnore]
    public HashSet<string> Scopes { get; init; } = [];

    /// <summary>
    /// The current authorization or token request, used to read additional claims request
    /// parameters from the incoming request that may influence the effective claim set.
    /// </summary>
    [JsonIgnore]
    public OpenIddictRequest Request { get; set; } = new();
    
}
