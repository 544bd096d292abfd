using IdentitySuite.Abstractions.Models.Manage.ThemeBuilder.ModelBase;

namespace IdentitySuite.Abstractions.Models.Manage.ThemeBuilder.GlobalTheme;

/// <summary>
/// Represents the global styling attributes for
/// anchors (&lt;a&gt;) used throughout the portal application. Covers rest/hover/active colors,
/// typography (font + decoration/style), margin, and transition timing to
/// produce a cohesive and accessible linked-text appearance.
/// </summary>
public sealed class ThemeLink
{
    public string Color { get; set; } = "";
    public string HoverColor { get; set; } = "";
    public string ActiveColor { get; set; } = "";
    public string FontStyle { get; set; } = "";
    public string TextDecoration { get; set; } = "";
    public string Margin { get; set; } = "";

    public CssFont Font { get; set; } = new CssFont();
    public CssTransition Transition { get; set; } = new CssTransition();
}
