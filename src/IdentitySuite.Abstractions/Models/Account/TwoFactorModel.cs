/*
 * Holds a second-step sign-in form: the two-factor code and whether this machine should be
 * remembered.
 */
namespace IdentitySuite.Abstractions.Models.Account;

/// <summary>
/// Represents the twofactor input of an user
/// </summary>
public sealed class TwoFactorModel
{
    /// <summary>
    /// Gets or sets the Code
    /// </summary>
    public string TwoFactorCode
    {
        get => _twoFactorCode;
        // A code typed as " 123456 " is stored as "123456". Null is stored as empty, so the
        // property never returns null.
        set => _twoFactorCode = value?.Trim() ?? string.Empty;
    }
    private string _twoFactorCode = string.Empty;

    /// <summary>
    /// Gets or sets whether to remember the machine
    /// </summary>
    public bool RememberMachine { get; set; }
}
