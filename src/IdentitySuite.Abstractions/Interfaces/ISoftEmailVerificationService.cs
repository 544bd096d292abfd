using IdentitySuite.Abstractions.Interfaces.Entities;
using Microsoft.AspNetCore.Http;
using OpenIddict.Abstractions;

namespace IdentitySuite.Abstractions.Interfaces;

/// <summary>
/// Handles the provisional soft email authentication flow:
/// first login with unverified email creates a provisional LTM Grant (bronze),
/// email verification promotes the Grant to Full Store (silver).
/// </summary>
public interface ISoftEmailVerificationService
{
    /// <summary>
    /// Handles the provisional access flow when user logs in with unverified email.
    /// Creates a bronze LTM Grant and redirects to the client's redirect_uri.
    /// Promotion to silver (Full Store) happens when the user verifies the email.
    /// </summary>
    Task<IResult> HandleProvisionalAccessAsync(
        HttpContext httpContext,
        IIdentitySuiteUserService userService,
        IOpenIddictScopeManager scopeManager);
}
