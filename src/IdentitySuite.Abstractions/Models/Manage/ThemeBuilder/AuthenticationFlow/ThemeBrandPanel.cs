using IdentitySuite.Abstractions.Models.Manage.ThemeBuilder.GlobalTheme;
using IdentitySuite.Abstractions.Models.Manage.ThemeBuilder.ModelBase;

namespace IdentitySuite.Abstractions.Models.Manage.ThemeBuilder.AuthenticationFlow;

/// <summary>
/// Theme controls for the workspace-level brand panel. Applies once
/// to any page rendering through the workspace shell layout.
/// </summary>
public sealed class ThemeBrandPanel
{
    public string Background { get; set; } = "";
    public string BoxShadow { get; set; } = "";
    public string Padding { get; set; } = "";
    public string MaxWidth { get; set; } = "";
    public string MinWidth { get; set; } = "";

    public CssBorder Border { get; set; } = new CssBorder();
    public ThemeBrandLogo Logo { get; set; } = new ThemeBrandLogo();
    public ThemeBrandText Title { get; set; } = new ThemeBrandText();
    public ThemeBrandText SubTitle { get; set; } = new ThemeBrandText();
}
