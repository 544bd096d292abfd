using System.ComponentModel.DataAnnotations;

namespace IdentitySuite.Abstractions.Data.Entities;

/// <summary>
/// Represents a server side session
/// </summary>
public sealed class SessionCache()
{
    /// <summary>
    /// Gets or sets the unique id
    /// </summary>
    [Key]
    [MaxLength(450)]
    public string Id { get; set; }

    /// <summary>
    /// Gets or sets the value
    /// </summary>
    [Required]
    public byte[] Value { get; set; }

    /// <summary>
    /// Gets or sets when the absolute expitration time
    /// </summary>
    public DateTimeOffset ExpiresAtTime { get; set; }

    /// <summary>
    /// Gets or sets the sliding expiration time in seconds
    /// </summary>
    public long? SlidingExpirationInSeconds { get; set; }

    /// <summary>
    /// Gets or sets the correct absolute expiration time
    /// </summary>
    public DateTimeOffset? AbsoluteExpiration { get; set; }
}
