namespace IdentitySuite.Abstractions.Models.Account;

/// <summary>
/// Represents the input passkey of an user
/// </summary>
public sealed class PasskeyInputModel
{
    /// <summary>
    /// Gets or sets the credential
    /// </summary>
    public string? CredentialJson { get; set; }

    /// <summary>
    /// Gets or sets the error message
    /// </summary>
    public string? Error { get; set; }
}
