/*
 * Holds one recovery code typed by a user. The code is trimmed so pasted codes with stray spaces
 * still compare equal.
 */
namespace IdentitySuite.Abstractions.Models.Account;

/// <summary>
/// Represents the recovery code input of an user
/// </summary>
public sealed class RecoveryCodeModel
{
    /// <summary>
    /// Gets or sets the recovery code
    /// </summary>
    public string RecoveryCode
    {
        get => _recoveryCode;
        // A null value becomes empty, and " abc " becomes "abc".
        set => _recoveryCode = value?.Trim() ?? string.Empty;
    }
    private string _recoveryCode = string.Empty;
}
