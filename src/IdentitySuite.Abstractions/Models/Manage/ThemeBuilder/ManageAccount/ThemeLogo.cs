namespace IdentitySuite.Abstractions.Models.Manage.ThemeBuilder.ManageAccount;

/// <summary>
/// Theme-controlled visual properties for the account logo. The image
/// source itself is not theme-controlled — it comes from AppBrand.LogoPath.
/// The theme controls only layout dimensions.
/// </summary>
public sealed class ThemeLogo
{
    public string Width { get; set; } = "";
    public string Height { get; set; } = "";
}
