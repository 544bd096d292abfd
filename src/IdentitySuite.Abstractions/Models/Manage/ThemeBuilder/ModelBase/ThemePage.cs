/*
 * Page background as a string, empty by default.
 */
namespace IdentitySuite.Abstractions.Models.Manage.ThemeBuilder.ModelBase;

public sealed class ThemePage
{
    public string Background { get; set; } = "";
}
