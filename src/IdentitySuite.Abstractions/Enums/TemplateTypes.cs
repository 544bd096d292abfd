/*
 * Template kinds; ConfirmEmail is zero because no values are set.
 */
namespace IdentitySuite.Abstractions.Enums;

public enum TemplateTypes
{
    ConfirmEmail,
    ResetPassword,
    ConfirmEmailChanged,
    AuthenticationCode
}
