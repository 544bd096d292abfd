using OpenIddict.Abstractions;

namespace IdentitySuite.Abstractions.Data.Entities;

/// <summary>
/// Represents an OpenIddictApplication
/// </summary>
public sealed class OpenIddictApplicationModel : OpenIddictApplicationDescriptor
{
    /// <summary>
    /// Gets or sets the Primary Key
    /// </summary>
    public string? Id { get; set; }
}
