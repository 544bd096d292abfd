/*
 * Card section background, text color, font and spacing; strings start empty, nested groups as new
 * instances.
 */
namespace IdentitySuite.Abstractions.Models.Manage.ThemeBuilder.ModelBase;

public sealed class ThemeCardSection
{
    public string Background { get; set; } = "";
    public string Color { get; set; } = "";

    public CssFont Font { get; set; } = new CssFont();
    public CssSpacing Spacing { get; set; } = new();
}
