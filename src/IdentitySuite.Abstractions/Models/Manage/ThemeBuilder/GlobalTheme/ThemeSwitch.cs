namespace IdentitySuite.Abstractions.Models.Manage.ThemeBuilder.GlobalTheme;

/// <summary>
/// Switch / toggle form-control styling.
/// </summary>
public sealed class ThemeSwitch
{
    /// <summary>
    /// Container color of the switch (matches the input border at rest).
    /// </summary>
    public string BorderColor { get; set; } = "";

    /// <summary>
    /// Track background when the switch is checked.
    /// </summary>
    public string CheckedBg { get; set; } = "";

    /// <summary>
    /// Track background when the switch is unchecked. Typically a soft
    /// neutral tone so "off" reads as inactive rather than blank.
    /// </summary>
    public string UncheckedBg { get; set; } = "";

    /// <summary>
    /// Box shadow when the switch has keyboard focus (typically a soft
    /// brand-tinted ring matching the rest of the focus language).
    /// </summary>
    public string FocusShadow { get; set; } = "";
    
    /// <summary>
    /// Spacing around the switch.
    /// </summary>
    public string Margin { get; set; } = "";
}
