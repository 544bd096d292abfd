namespace IdentitySuite.Abstractions.Models.Manage.ThemeBuilder.AuthenticationFlow;

public sealed class ThemeBrandLogo
{
    public string Position { get; set; } = "";
    public string Width { get; set; } = "";
    public string Height { get; set; } = "";
    public string ObjectFit { get; set; } = "";
    public string Top { get; set; } = "";
    public string Left { get; set; } = "";
    public string Right { get; set; } = "";
    public string Bottom { get; set; } = "";
    public string TranslateX { get; set; } = "";
    public string TranslateY { get; set; } = "";
    public string Margin { get; set; } = "";
    public string BoxShadow { get; set; } = "";
}
