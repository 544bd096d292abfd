namespace IdentitySuite.Abstractions.Models.Account;

/// <summary>
/// Represents the set password input of an user
/// </summary>
public sealed class SetPasswordModel
{
    /// <summary>
    /// Gets or sets the new password
    /// </summary>
    public string NewPassword { get; set; } = string.Empty;

    /// <summary>
    /// Gets or sets the confirm password
    /// </summary>
    public string ConfirmPassword { get; set; } = string.Empty;
}
