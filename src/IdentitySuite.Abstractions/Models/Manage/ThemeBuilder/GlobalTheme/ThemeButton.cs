using IdentitySuite.Abstractions.Models.Manage.ThemeBuilder.ModelBase;

namespace IdentitySuite.Abstractions.Models.Manage.ThemeBuilder.GlobalTheme;

/// <summary>
/// Represents the global styling attributes for a button, including
/// its border, font, spacing, and transition timing shared across all
/// button variants (primary, outline, danger).
/// </summary>
public sealed class ThemeButton
{
    public CssBorder Border { get; set; } = new CssBorder();
    public CssFont Font { get; set; } = new CssFont();
    public CssSpacing Spacing { get; set; } = new CssSpacing();
    public CssTransition Transition { get; set; } = new CssTransition();
}
