/*
 * Holds a single phone number typed by a user, with whitespace trimmed on assignment.
 */
namespace IdentitySuite.Abstractions.Models.Account;

/// <summary>
/// Represents the phone input of an user
/// </summary>
public sealed class PhoneModel
{
    /// <summary>
    /// Gets or sets the PhoneNumber
    /// </summary>
    public string PhoneNumber
    {
        get => _phoneNumber;
        // A null assignment is stored as empty, so a bound form field that gets cleared does not
        // leave null behind.
        set => _phoneNumber = value?.Trim() ?? string.Empty;
    }
    private string _phoneNumber = string.Empty;
}
