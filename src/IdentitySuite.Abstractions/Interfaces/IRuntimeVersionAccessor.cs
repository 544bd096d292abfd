namespace IdentitySuite.Abstractions.Interfaces;

/// <summary>
/// Exposes the running assembly version (InformationalVersion).
/// </summary>
public interface IRuntimeVersionAccessor
{
    string RuntimeVersion { get; }
}
