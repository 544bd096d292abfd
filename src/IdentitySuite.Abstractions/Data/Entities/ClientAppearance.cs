using IdentitySuite.Abstractions.Enums;

namespace IdentitySuite.Abstractions.Data.Entities;

/// <summary>
/// Represents a client appearance stored in the database
/// </summary>
public sealed class ClientAppearance
{
    /// <summary>
    /// Gets or sets the client id
    /// </summary>
    public string ClientId { get; set; } = string.Empty;

    /// <summary>
    /// Gets or sets the logo url
    /// </summary>
    public string? LogoUrl { get; set; }

    /// <summary>
    /// Gets or sets the login template
    /// </summary>
    public LoginTemplate Template { get; set; } = LoginTemplate.Centered;

    /// <summary>
    /// Gets or sets the brand title
    /// </summary>
    public string? BrandTitle { get; set; }

    /// <summary>
    /// Gets or sets the brand subtitle
    /// </summary>
    public string? BrandSubtitle { get; set; }
}
