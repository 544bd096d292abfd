using OpenIddict.Abstractions;

namespace IdentitySuite.Abstractions.Data.Entities;

/// <summary>
/// Represents an OpenIddictScopes table
/// </summary>
public class OpenIddictScopeModel : OpenIddictScopeDescriptor
{
    /// <summary>
    /// Gets or sets the Primary Key
    /// </summary>
    public string? Id { get; set; }
}
