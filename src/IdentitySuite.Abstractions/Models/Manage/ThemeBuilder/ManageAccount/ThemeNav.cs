using IdentitySuite.Abstractions.Models.Manage.ThemeBuilder.GlobalTheme;
using IdentitySuite.Abstractions.Models.Manage.ThemeBuilder.ModelBase;

namespace IdentitySuite.Abstractions.Models.Manage.ThemeBuilder.ManageAccount;

/// <summary>
/// Theme shape for the manage pages navigation menu component - the
/// persistent tiered navigation. This theme controls the visual half:
/// background, group label color, border, and button styling.
/// </summary>
public sealed class ThemeNav
{
    /// <summary>
    /// Background color of the nav. Defaults to the page
    /// background so the nav is invisible by default; override to
    /// any theme value to show the panel.
    /// </summary>
    public string Background { get; set; } = "";

    /// <summary>
    /// Color used for the small uppercase group label (GENERAL,
    /// SECURITY, IDENTITY). Typically a muted foreground token
    /// ("var(--text-muted)") so the label reads as a heading without
    /// competing with the links.
    /// </summary>
    public string GroupLabelColor { get; set; } = "";

    /// <summary>
    /// Shape (border, font, spacing, transition) of the nav button.
    /// </summary>
    public ThemeButton Button { get; set; } = new ThemeButton();

    /// <summary>
    /// Normal-state colors of the nav button.
    /// </summary>
    public CssStateColors ButtonNormal { get; set; } = new CssStateColors();

    /// <summary>
    /// Selected-state colors of the nav button.
    /// </summary>
    public CssStateColors ButtonSelected { get; set; } = new CssStateColors();
    
    /// <summary>
    /// Bottom border color of the nav bar · applied as a 1px border under the nav.
    /// </summary>
    public string BorderColor { get; set; } = "";
}
