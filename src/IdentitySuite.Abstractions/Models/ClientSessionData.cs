/*
 * Holds session values for one client as plain settable properties. Every property except Id is
 * nullable, and Id starts as an empty string.
 */
using System.Collections.Immutable;

namespace IdentitySuite.Abstractions.Models;

public sealed class ClientSessionData
{
    public string Id { get; set; } = string.Empty;
    public string? ClientId { get; set; }
    public string? ClientName { get; set; }
    public string? ClientUrl { get; set; }
    public string? RedirectUri { get; set; }
    /// <summary>
    /// Because this wraps the struct in a nullable, null (no list) stays distinct from an empty
    /// array.
    /// </summary>
    public ImmutableArray<string>? PostLogoutRedirectUri { get; set; }
    public string? CssFile { get; set; }
    public string? ConsentFile { get; set; }
    public string? ConsentType { get; set; }
}
