/*
 * Base body colors, border and font; each string defaults to empty and each nested group to a new
 * instance.
 */
using IdentitySuite.Abstractions.Models.Manage.ThemeBuilder.ModelBase;

namespace IdentitySuite.Abstractions.Models.Manage.ThemeBuilder.GlobalTheme;

public sealed class ThemeDefault
{
    public string BackgroundColor { get; set; } = "";
    public string Color { get; set; } = "";

    public CssBorder Border { get; set; } = new CssBorder();
    public CssFont Font { get; set; } = new CssFont();
}
