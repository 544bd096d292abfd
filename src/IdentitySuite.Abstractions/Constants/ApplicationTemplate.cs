namespace IdentitySuite.Abstractions.Constants;

/// <summary>
/// Represents the templates used by the platorm
/// </summary>
public static class ApplicationTemplate
{
    /// <summary>
    /// Gets the email confirmation message for the user
    /// </summary>
    public const string ConfirmEmail = nameof(ConfirmEmail);

    /// <summary>
    /// Gets the reset password message for the user
    /// </summary>
    public const string ResetPassword = nameof(ResetPassword);

    /// <summary>
    /// Gets the email confirmation message for the user (after change)
    /// </summary>
    public const string ConfirmEmailChanged = nameof(ConfirmEmailChanged);

    /// <summary>
    /// Gets the authentication code message for the user
    /// </summary>
    public const string AuthenticationCode = nameof(AuthenticationCode);
}
