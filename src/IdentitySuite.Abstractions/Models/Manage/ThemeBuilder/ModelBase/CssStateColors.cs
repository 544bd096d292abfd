namespace IdentitySuite.Abstractions.Models.Manage.ThemeBuilder.ModelBase;

/// <summary>
/// Represents CSS colors for an interactive element across the four canonical
/// states: normal, hover, active, and disabled, plus a focus shadow. Used by buttons, social
/// buttons, nav buttons, and any other element that needs state-aware coloring.
/// </summary>
public sealed class CssStateColors
{
    // ----- Normal -----
    public string Bg { get; set; } = "";
    public string Color { get; set; } = "";
    public string BorderColor { get; set; } = "";
    
    // ----- Hover -----
    public string HoverBg { get; set; } = "";
    public string HoverColor { get; set; } = "";
    public string HoverBorderColor { get; set; } = "";
    
    // ----- Active -----
    public string ActiveBg { get; set; } = "";
    public string ActiveColor { get; set; } = "";
    public string ActiveBorderColor { get; set; } = "";
    
    // ----- Disabled -----
    public string DisabledBg { get; set; } = "";
    public string DisabledColor { get; set; } = "";
    public string DisabledBorderColor { get; set; } = "";
    
    // ----- Focus -----
    public string FocusShadow { get; set; } = "";
}
