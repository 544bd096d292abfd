/*
 * Holds the latest and runtime versions, notifications and the free-license dialog flag;
 * Notifications starts empty.
 */
namespace IdentitySuite.Abstractions.Models;

public sealed class VersionInfo
{
    public bool ShouldShowFreeLicenseDialog { get; set; }
    public string? LatestVersion { get; set; }
    public List<NotificationMessage> Notifications { get; set; } = [];
    public string? RuntimeVersion { get; set; }
}
