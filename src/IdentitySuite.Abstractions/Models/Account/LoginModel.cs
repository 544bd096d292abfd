/*
 * Carries what a user types on the sign-in form: email, password, a remember-me flag and optional
 * passkey state. Only the email is cleaned up; the password is kept exactly as typed.
 */
namespace IdentitySuite.Abstractions.Models.Account;

/// <summary>
/// Represents the login input of an user
/// </summary>
public sealed class LoginModel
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
    /// Gets or sets the password
    /// </summary>
    public string Password { get; set; } = string.Empty;

    /// <summary>
    /// Gets or sets whether to remember the login or not
    /// </summary>
    public bool RememberMe { get; set; }

    /// <summary>
    /// Gets or sets the passkey login state
    /// </summary>
    public PasskeyInputModel? Passkey { get; set; }
}
