using OpenIddict.Abstractions;

namespace IdentitySuite.Abstractions.Data.Entities;

/// <summary>
/// Represents an OpenIddictTokens table
/// </summary>
public class OpenIddictTokenModel : OpenIddictTokenDescriptor
{
    /// <summary>
    /// Gets or sets the Primary Key
    /// </summary>
    public string? Id { get; set; }
}
