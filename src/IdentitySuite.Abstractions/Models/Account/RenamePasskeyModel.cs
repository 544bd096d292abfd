/*
 * Holds the name a user gives a passkey when creating or renaming it, trimmed on assignment.
 */
namespace IdentitySuite.Abstractions.Models.Account;

/// <summary>
/// Represents the rename/create passkey input of an user
/// </summary>
public sealed class RenamePasskeyModel
{
    /// <summary>
    /// Gets or sets the (new) name
    /// </summary>
    public string Name
    {
        get => _name;
        // A name of only spaces becomes empty, and so does null.
        set => _name = value?.Trim() ?? string.Empty;
    }
    private string _name = string.Empty;
}
