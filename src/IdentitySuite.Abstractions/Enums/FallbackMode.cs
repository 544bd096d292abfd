namespace IdentitySuite.Abstractions.Enums;

public enum FallbackMode
{
    /// <summary>Vault unavailable -> use FileSystem automatically</summary>
    VaultOptional,

    /// <summary>Vault unavailable -> use fallback provider (FileSystem)</summary>
    VaultPreferred,

    /// <summary>Vault unavailable -> abort bootstrap, cannot proceed</summary>
    VaultRequired
}
