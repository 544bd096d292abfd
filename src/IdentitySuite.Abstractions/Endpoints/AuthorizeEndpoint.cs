/*
 * Declares the handler shape for the OpenID Connect authorize endpoint; a matching method gets the
 * HTTP context and request, the user service and OpenIddict managers, and returns an IResult.
 */
using IdentitySuite.Abstractions.Interfaces.Entities;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Options;
using OpenIddict.Abstractions;

namespace IdentitySuite.Abstractions.Endpoints;


/// <summary>
/// Unlike the consent handler, this one also receives the request localization options, so a
/// handler can read the configured cultures.
/// </summary>
public delegate Task<IResult> AuthorizeEndpointDelegate(
    HttpContext httpContext, 
    HttpRequest httpRequest, 
    IIdentitySuiteUserService userManager,
    IOpenIddictApplicationManager applicationManager,
    IOpenIddictScopeManager scopeManager,
    IOpenIddictAuthorizationManager authorizationManager,
    IOptions<RequestLocalizationOptions> localizationOptions,
    ILogger logger);
