/*
 * Form input colors, focus shadow, border, font and spacing; each defaults to an empty string or a
 * new instance.
 */
using IdentitySuite.Abstractions.Models.Manage.ThemeBuilder.ModelBase;

namespace IdentitySuite.Abstractions.Models.Manage.ThemeBuilder.GlobalTheme;

public sealed class ThemeInput
{
    public string Background { get; set; } = "";
    public string Color { get; set; } = "";
    /// <summary>
    /// Box shadow applied while the input has focus.
    /// </summary>
    public string FocusShadow { get; set; } = "";

    public CssBorder Border { get; set; } = new();
    public CssFont Font { get; set; } = new CssFont();
    public CssSpacing Spacing { get; set; } = new CssSpacing();
}
