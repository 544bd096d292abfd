using IdentitySuite.Abstractions.Models.Manage.ThemeBuilder;

namespace IdentitySuite.Abstractions.Interfaces;

/// <summary>
/// Service for managing per-client image tracking (ownership validation for ThemeBuilder uploads).
/// </summary>
public interface IClientImageService
{
    Task<IReadOnlyList<ClientImageItem>> GetImagesAsync(string clientId, CancellationToken cancellationToken = default);

    /// <summary>
    /// Removes ownership tracking for a single image (by filename).
    /// Does NOT delete the physical file from the filesystem.
    /// </summary>
    Task<bool> DeleteImageAsync(string clientId, string fileName, CancellationToken cancellationToken = default);

    /// <summary>
    /// Persists an image ownership record in the DB for ThemeBuilder delete validation.
    /// Called after (or together with) the physical file is stored on disk.
    /// </summary>
    Task SaveImageTrackingAsync(string clientId, string fileName, string slotName, CancellationToken cancellationToken = default);

    /// <summary>
    /// Removes image tracking records for a client, optionally narrowed by file name or slot.
    /// </summary>
    Task DeleteImageTrackingAsync(string clientId, string? fileName = null, string? slotName = null, CancellationToken cancellationToken = default);
}
