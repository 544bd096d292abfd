using IdentitySuite.Abstractions.Models.Manage.ThemeBuilder.ModelBase;

namespace IdentitySuite.Abstractions.Models.Manage.ThemeBuilder.ManageAccount;

public sealed class ThemeManage
{
    // ----- Page wrapper -----
    public ThemePage Page { get; set; } = new();
    
    // ----- Card (outer container) -----
    /// <summary>
    /// Outer profile card styling. Card is a tagless horizontal container
    /// that holds the avatar panel and content card; it provides the
    /// subtle background behind them and bounds max-width/min-width of
    /// the whole pair.
    /// </summary>
    public ThemeCard Card { get; set; } = new();
    
    // ----- Inner Card sub-sections (the centered content Card) -----
    public ThemeCardSection CardHeader { get; set; } = new();
    public ThemeCardSection CardBody { get; set; } = new();

    // ----- Sticky nav bar inside the Card header -----
    public ThemeNav Nav { get; set; } = new();
    
    
    /// <summary>
    /// Logo dimensions. The image source comes from
    /// AppBrand.LogoPath; this theme only controls how the image is
    /// displayed within the avatar panel.
    /// </summary>
    public ThemeLogo Logo { get; set; } = new ThemeLogo();
}
