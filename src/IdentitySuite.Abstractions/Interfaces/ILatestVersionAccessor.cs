/*
 * Holds a latest-version string that callers read and set.
 */
namespace IdentitySuite.Abstractions.Interfaces;

public interface ILatestVersionAccessor
{
    string LatestVersion { get; }
    void SetLatestVersion(string version);
}
