/*
 * Holds a registration form: first name, last name, email, password and its confirmation. The
 * three text fields are trimmed and null-safe on every assignment, so they never return null. The
 * two password fields have no setter logic and keep leading or trailing spaces as typed.
 */
namespace IdentitySuite.Abstractions.Models.Account;

/// <summary>
/// Represents the register input of an user
/// </summary>
public sealed class RegisterModel
{
    /// <summary>
    /// Gets or sets the firstname
    /// </summary>
    public string FirstName
    {
        get => _firstName;
        // The same trim-and-null-to-empty rule is repeated for LastName and Email, so " Ann " is
        // stored as "Ann".
        set => _firstName = value?.Trim() ?? string.Empty;
    }
    private string _firstName = string.Empty;

    /// <summary>
    /// Gets or sets the lastname
    /// </summary>
    public string LastName
    {
        get => _lastName;
        set => _lastName = value?.Trim() ?? string.Empty;
    }
    private string _lastName = string.Empty;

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
    /// Gets or sets the confirm password
    /// </summary>
    public string ConfirmPassword { get; set; } = string.Empty;
}
