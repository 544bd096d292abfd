/*
 * Holds the reset-password form: email, the reset code, the new password and its confirmation.
 * Email and code are trimmed and never null. Both passwords are stored untouched, so spaces remain
 * part of them.
 */
namespace IdentitySuite.Abstractions.Models.Account;

/// <summary>
/// Represents the reset password input of an user
/// </summary>
public sealed class ResetPasswordModel
{
    /// <summary>
    /// Gets or sets the email
    /// </summary>
    public string Email
    {
        get => _email;
        set => _email = value?.Trim() ?? string.Empty;
    }
    private string _email = string.Empty;

    /// <summary>
    /// Gets or sets the recovery code
    /// </summary>
    public string Code
    {
        get => _code;
        // Trimming keeps a code copied with surrounding whitespace usable. Null is stored as empty
        // rather than left null.
        set => _code = value?.Trim() ?? string.Empty;
    }
    private string _code = string.Empty;

    /// <summary>
    /// Gets or sets the password
    /// </summary>
    public string Password { get; set; } = string.Empty;

    /// <summary>
    /// Gets or sets the confirm password
    /// </summary>
    public string ConfirmPassword { get; set; } = string.Empty;
}
