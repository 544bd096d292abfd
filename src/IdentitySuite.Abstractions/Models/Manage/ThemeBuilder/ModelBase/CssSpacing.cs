/*
 * Padding and margin as strings, both empty by default.
 */
namespace IdentitySuite.Abstractions.Models.Manage.ThemeBuilder.ModelBase;

public sealed class CssSpacing
{
    public string Padding { get; set; } = "";
    public string Margin { get; set; } = "";
}
