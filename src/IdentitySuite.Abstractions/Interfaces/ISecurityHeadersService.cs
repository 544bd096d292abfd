using Microsoft.AspNetCore.Builder;

namespace IdentitySuite.Abstractions.Interfaces;

/// <summary>
/// Service responsible for managing security headers policy.
/// </summary>
public interface ISecurityHeadersService
{
    /// <summary>
    /// Gets the current security headers policy with caching.
    /// Automatically provides a fallback policy if loading fails.
    /// </summary>
    HeaderPolicyCollection GetCurrentPolicy();

    /// <summary>
    /// Forces a reload of the security headers policy from the configured provider.
    /// </summary>
    void ReloadPolicy();
}
