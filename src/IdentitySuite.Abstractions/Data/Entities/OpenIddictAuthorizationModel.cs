using OpenIddict.Abstractions;

namespace IdentitySuite.Abstractions.Data.Entities;

/// <summary>
/// Represents an OpenIddictAuthorizations table
/// </summary>
public sealed class OpenIddictAuthorizationModel : OpenIddictAuthorizationDescriptor
{
    /// <summary>
    /// Gets or sets the Primary Key
    /// </summary>
    public string? Id { get; set; }
}
