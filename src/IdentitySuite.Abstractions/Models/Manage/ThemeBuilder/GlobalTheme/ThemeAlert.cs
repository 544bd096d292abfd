namespace IdentitySuite.Abstractions.Models.Manage.ThemeBuilder.GlobalTheme;

/// <summary>
/// Alert block shape · padding inside the alert box and outer margin.
/// Color and border come from <see cref="ThemeAlertVariant"/> per
/// variant (success, warning, danger).
/// </summary>
public sealed class ThemeAlert
{
    public string Padding { get; set; } = ""; 
    public string Margin { get; set; } = "";
}
