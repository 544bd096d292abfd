/*
 * Declares the consent endpoint handler; it receives the user and sign-in services plus the scope,
 * application and authorization managers, and returns an IResult.
 */
using IdentitySuite.Abstractions.Interfaces.Entities;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Logging;
using OpenIddict.Abstractions;

namespace IdentitySuite.Abstractions.Endpoints;

/// <summary>
/// Of the shown handlers, only this one and the token handler take the sign-in service alongside
/// the user service.
/// </summary>
public delegate Task<IResult> ConsentEndpointDelegate(
    HttpContext httpContext, 
    HttpRequest httpRequest, 
    IIdentitySuiteUserService userManager, 
    IIdentitySuiteSignInService signInManager, 
    IOpenIddictScopeManager scopeManager, 
    IOpenIddictApplicationManager applicationManager, 
    IOpenIddictAuthorizationManager authorizationManager,
    ILogger logger);
