/*
 * Font size, weight and family as strings, all empty by default.
 */
namespace IdentitySuite.Abstractions.Models.Manage.ThemeBuilder.ModelBase;

public sealed class CssFont
{
    public string Size { get; set; } = "";
    public string Weight { get; set; } = "";
    public string Family { get; set; } = "";
}
