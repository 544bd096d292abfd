/*
 * Holds one two-factor code, trimmed so that copy-paste spacing does not change it.
 */
namespace IdentitySuite.Abstractions.Models.Account;

/// <summary>
/// Represents the twofactor code 
/// </summary>
public sealed class TwoFactorCodeModel
{
    /// <summary>
    /// Gets or sets the Code
    /// </summary>
    public string Code
    {
        get => _code;
        // Null becomes empty, so Code never returns null.
        set => _code = value?.Trim() ?? string.Empty;
    }
    private string _code = string.Empty;
}
