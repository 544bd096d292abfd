using IdentitySuite.Abstractions.Constants;

namespace IdentitySuite.Abstractions.Data.Entities;

/// <summary>
/// Represents a slot used by a client
/// </summary>
public sealed class ClientImageUsage
{
    /// <summary>
    /// Gets or sets the client id
    /// </summary>
    public string ClientId { get; set; } = string.Empty;

    /// <summary>
    /// Gets or sets the image file name e.g. "logo.png"
    /// </summary>
    public string FileName { get; set; } = string.Empty;

    /// <summary>
    /// Gets or sets the image usage e.g. <see cref="ApplicationSession.DefaultClientLogo"/>
    /// </summary>
    public string SlotName { get; set; } = string.Empty;
}
