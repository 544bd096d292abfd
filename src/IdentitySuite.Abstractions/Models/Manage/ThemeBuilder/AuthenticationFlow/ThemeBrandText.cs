namespace IdentitySuite.Abstractions.Models.Manage.ThemeBuilder.AuthenticationFlow;

public sealed class ThemeBrandText
{
    public string Color { get; set; } = "";
    public string FontSize { get; set; } = "";
    public string FontWeight { get; set; } = "";
    public string FontFamily { get; set; } = "";
    public string Margin { get; set; } = "";
    public string TextShadow { get; set; } = "";
    public string TextAlign { get; set; } = "";
}
