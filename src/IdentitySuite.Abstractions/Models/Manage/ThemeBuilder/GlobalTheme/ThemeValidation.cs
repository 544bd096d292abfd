/*
 * Validation message color, font style and font settings; empty strings and a new CssFont by
 * default.
 */
using IdentitySuite.Abstractions.Models.Manage.ThemeBuilder.ModelBase;

namespace IdentitySuite.Abstractions.Models.Manage.ThemeBuilder.GlobalTheme;

public sealed class ThemeValidation
{
    public string Color { get; set; } = "";
    public string FontStyle { get; set; } = "";
    public CssFont Font { get; set; } = new CssFont();
}
