namespace IdentitySuite.Abstractions.Constants;

/// <summary>
/// Shared constants for the two-factor pipeline.
/// Unified for Email and TOTP.
/// </summary>
public static class TwoFactorConstants
{
    public const string LoginProvider = "IdentitySuite";
    public const string PreferredProviderKey = "PreferredTwoFactorProvider";
}
