namespace IdentitySuite.Abstractions.Models.Manage.ThemeBuilder.ModelBase;

public sealed class ThemeCard
{
    public string Width { get; set; } = "";
    public string Height { get; set; } = "";
    public string MinWidth { get; set; } = "";
    public string MaxWidth { get; set; } = "";
    public string BoxShadow { get; set; } = "";

    public CssBorder Border { get; set; } = new CssBorder();
}
