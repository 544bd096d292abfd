/*
 * Declares the two logout handlers, one for GET and one for POST.
 */
using IdentitySuite.Abstractions.Interfaces.Entities;
using Microsoft.AspNetCore.Http;

namespace IdentitySuite.Abstractions.Endpoints;

public delegate Task<IResult> LogoutGetEndpointDelegate(
    HttpContext httpContext,
    Microsoft.Extensions.Logging.ILogger logger);

/// <summary>
/// The POST handler gets the posted form fields and the sign-in service instead of the HTTP
/// context.
/// </summary>
public delegate Task<IResult> LogoutPostEndpointDelegate(
    IFormCollection parameters,
    IIdentitySuiteSignInService signInManager, 
    Microsoft.Extensions.Logging.ILogger logger);
