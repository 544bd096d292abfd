namespace IdentitySuite.Abstractions.Models.Account;

/// <summary>
/// Represents the password input of an user
/// </summary>
public sealed class PasswordModel
{
    /// <summary>
    /// Gets or sets the (new) password
    /// </summary>
    public string Password { get; set; } = string.Empty;
}
