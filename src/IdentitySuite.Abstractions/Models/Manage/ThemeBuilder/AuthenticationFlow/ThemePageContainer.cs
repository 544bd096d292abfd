using IdentitySuite.Abstractions.Models.Manage.ThemeBuilder.ModelBase;

namespace IdentitySuite.Abstractions.Models.Manage.ThemeBuilder.AuthenticationFlow;

public sealed class ThemePageContainer
{
    public string Width { get; set; } = "";
    public string Height { get; set; } = "";
    public string MinWidth { get; set; } = "";
    public string MaxWidth { get; set; } = "";
    public string Background { get; set; } = "";
    public string BoxShadow { get; set; } = "";
    public string Margin { get; set; } = "";

    public CssBorder Border { get; set; } = new CssBorder();
}
