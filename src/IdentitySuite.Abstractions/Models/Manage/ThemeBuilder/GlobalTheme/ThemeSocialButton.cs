using IdentitySuite.Abstractions.Models.Manage.ThemeBuilder.ModelBase;

namespace IdentitySuite.Abstractions.Models.Manage.ThemeBuilder.GlobalTheme;

/// <summary>
/// Represents the global styling attributes for
/// anchors (&lt;a&gt;) used as social-login buttons
/// (Google, GitHub) throughout the account portal. Covers layout direction,
/// per-state colors (normal, hover, active, disabled), border, font,
/// spacing/padding, transition timing, and icon-sizing properties to produce a
/// cohesive external-login button appearance.
/// </summary>
public sealed class ThemeSocialButton
{
    public string Layout { get; set; } = "row";

    /// <summary>
    /// Controls whether provider labels ("Google" / "GitHub") are
    /// rendered next to the brand icon. Valid values: "none", "block".
    /// Defaults to "none" (brand-icon-only).
    /// </summary>
    public string ShowLabel { get; set; } = "none";

    /// <summary>
    /// Stacking of the icon above the label · "column" or "row".
    /// Defaults to "column" for a compact icon-on-top presentation
    /// that reads cleanly inside a card.
    /// </summary>
    public string ButtonDirection { get; set; } = "column";
    
    public string IconSize { get; set; } = "2rem";
    
    /// <summary>
    /// Per-state colors (normal, hover, active, disabled) for external-login buttons.
    /// </summary>
    public CssStateColors Colors { get; set; } = new CssStateColors();
    public CssBorder Border { get; set; } = new CssBorder();
    public CssFont Font { get; set; } = new CssFont();
    public CssSpacing Spacing { get; set; } = new CssSpacing();
    public CssTransition Transition { get; set; } = new CssTransition();
}
