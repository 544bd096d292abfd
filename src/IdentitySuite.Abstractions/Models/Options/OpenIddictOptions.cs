/*
 * Groups OpenIddict server settings: scope, claim and audience sets, plus nested sections for
 * flows, tokens, ASP.NET Core passthrough, lifetimes, validation and security, each created with
 * its defaults.
 */
using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace IdentitySuite.Abstractions.Models.Options;

public class OpenIddictOptions
{
    /// <summary>
    /// A HashSet, so a repeated scope name is kept once; it starts with the three standard OpenID
    /// Connect scopes.
    /// </summary>
    public HashSet<string> Scopes { get; set; } = ["openid", "profile", "email"];
    /// <summary>
    /// Claims and Audiences stay null until set, unlike Scopes.
    /// </summary>
    public HashSet<string>? Claims { get; set; }
    public HashSet<string>? Audiences { get; set; }

    public FlowConfiguration FlowConfiguration { get; set; } = new();
    public TokenConfiguration TokenConfiguration { get; set; } = new();
    public AspNetCoreConfiguration AspNetCoreConfiguration { get; set; } = new();
    public LifeTimeConfiguration LifeTimeConfiguration { get; set; } = new();
    public ValidationConfiguration ValidationConfiguration { get; set; } = new();
    public SecuritySettings SecuritySettings { get; set; } = new();
    
    /// <summary>
    /// Always excluded from JSON, so Endpoint and ServerEndpointOptions can only be set in code.
    /// </summary>
    [JsonIgnore(Condition = JsonIgnoreCondition.Always)]
    public Endpoint Endpoint { get; set; } = new();

    [JsonIgnore(Condition = JsonIgnoreCondition.Always)]
    public OpenIddictServerEndpointOptions ServerEndpointOptions { get; set; } = new();
}

public class AspNetCoreConfiguration
{
    public bool EnableAuthorizationEndpointPassthrough { get; set; }
    public bool EnableTokenEndpointPassthrough { get; set; }
    public bool EnableUserInfoEndpointPassthrough { get; set; }
    public bool EnableEndUserVerificationEndpointPassthrough { get; set; }
    public bool EnableEndSessionEndpointPassthrough { get; set; }
    /// <summary>
    /// The only flag in this class that starts enabled.
    /// </summary>
    public bool EnableStatusCodePagesIntegration { get; set; } = true;
}

public class TokenConfiguration
{
    public bool UseReferenceAccessTokens { get; set; }
    public bool UseReferenceRefreshTokens { get; set; }
}

/// <summary>
/// Lifetimes are kept as strings in TimeSpan's [d.]hh:mm:ss form, so a day count goes before the
/// dot, as in "14.00:00:00".
/// </summary>
public class LifeTimeConfiguration
{
    /// <summary>
    /// 30 minutes
    /// </summary>
    public string AccessTokenLifetime { get; set; } = "00:30:00";

    /// <summary>
    /// 30 minutes
    /// </summary>
    public string IdentityTokenLifetime { get; set; } = "00:30:00";

    /// <summary>
    /// 5 minutes
    /// </summary>
    public string AuthorizationCodeLifetime { get; set; } = "00:05:00";

    /// <summary>
    /// 10 minutes
    /// </summary>
    public string UserCodeLifetime { get; set; } = "00:10:00";

    /// <summary>
    /// 30 minutes
    /// </summary>
    public string DeviceCodeLifetime { get; set; } = "00:30:00";

    /// <summary>
    /// 14 days
    /// </summary>
    public string RefreshTokenLifetime { get; set; } = "14.00:00:00";
}
