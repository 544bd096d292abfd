using IdentitySuite.Abstractions.Models.Manage.ThemeBuilder.ModelBase;

namespace IdentitySuite.Abstractions.Models.Manage.ThemeBuilder.AuthenticationFlow;

public sealed class ThemeAuthFlow
{
    // ----- Page wrapper -----
    public ThemePage Page { get; set; } = new();

    /// <summary>
    /// Page container of the authentication flow · styles the outer
    /// "login-page" wrapper element that hosts the brand panel and card.
    /// </summary>
    public ThemePageContainer PageContainer { get; set; } = new();

    /// <summary>
    /// Workspace-level brand panel · left-rail chrome (background, padding,
    /// max/min width, border, shadow) plus the inline logo, title, and
    /// subtitle that mount above every page's card.
    /// </summary>
    public ThemeBrandPanel BrandPanel { get; set; } = new();
    
    // ----- Card -----
    public ThemeCard Card { get; set; } = new();

    // ----- Card Sub-sections -----
    public ThemeCardSection CardHeader { get; set; } = new();
    public ThemeCardSection CardBody { get; set; } = new();
}
