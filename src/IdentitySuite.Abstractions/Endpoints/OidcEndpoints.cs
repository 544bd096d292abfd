/*
 * Declares handler shapes for the token, userinfo and verification endpoints; each is asynchronous
 * and returns an IResult.
 */
using IdentitySuite.Abstractions.Interfaces.Entities;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Logging;
using OpenIddict.Abstractions;

namespace IdentitySuite.Abstractions.Endpoints;

/// <summary>
/// The token handler gets the user and sign-in services plus the scope and application managers.
/// </summary>
public delegate Task<IResult> TokenEndpointDelegate(
    HttpContext httpContext,
    IIdentitySuiteUserService userManager,
    IIdentitySuiteSignInService signInManager,
    IOpenIddictScopeManager scopeManager,
    IOpenIddictApplicationManager applicationManager,
    ILogger logger);

/// <summary>
/// The userinfo handler only needs the context, the user service and a logger.
/// </summary>
public delegate Task<IResult> UserInfoEndpointDelegate(
    HttpContext httpContext,
    IIdentitySuiteUserService userManager,
    ILogger logger);

/// <summary>
/// Verification is split by method: GET uses the application manager only.
/// </summary>
public delegate Task<IResult> VerifyGetEndpointDelegate(
    HttpContext httpContext,
    IOpenIddictApplicationManager applicationManager,
    ILogger logger);


/// <summary>
/// POST also takes the request, the user service and the scope manager.
/// </summary>
public delegate Task<IResult> VerifyPostEndpointDelegate(
    HttpContext httpContext,
    HttpRequest httpRequest,
    IIdentitySuiteUserService userManager,
    IOpenIddictScopeManager scopeManager,
    ILogger logger);
