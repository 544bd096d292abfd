/*
 * Declares the device endpoint handler, which needs only the context, application and scope
 * managers, and a logger.
 */
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Logging;
using OpenIddict.Abstractions;

namespace IdentitySuite.Abstractions.Endpoints;

public delegate Task<IResult> DeviceEndpointDelegate(
    HttpContext httpContext,
    IOpenIddictApplicationManager applicationManager,
    IOpenIddictScopeManager scopeManager,
    ILogger logger);
