using System.Collections.Immutable;

namespace IdentitySuite.Abstractions.Constants;

/// <summary>
/// Represent the claim type used by the application
/// </summary>
public static class ApplicationClaim
{
    #region Custom Claims

    /// <summary>
    /// Gets the userinfo claim holding the session id
    /// </summary>
    public const string SessionId = "session_id";

    /// <summary>
    /// Indicates the current security token is pending for email confirmation
    /// </summary>
    public const string EmailConfirmationPending = "email_confirmation_pending";

    /// <summary>
    /// Indicates the current security token is provisional (signed-in after successful 1st factor)
    /// </summary>
    public const string ProvisionalSession = "provisional_session";

    /// <summary>
    /// Indicates the current security token is provisional (not yet completed 2FA)
    /// </summary>
    public const string ProvisionalRegistration = "provisional_registration";

    #endregion

    #region Standard Claims

    /// <summary>
    /// Gets the allow claims
    /// </summary>
    public static readonly ImmutableArray<string> AllowedClaims = [
        "given_name",
        "family_name",
        "middle_name",
        "nickname",
        "profile",
        "picture",
        "website",
        "gender",
        "birthdate",
        "zoneinfo",
        "locale",
        "street_address",
        "postal_code",
        "locality",
        "country"
    ];

    #endregion
}
