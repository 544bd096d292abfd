using IdentitySuite.Abstractions.Models.Manage.ThemeBuilder.ModelBase;

namespace IdentitySuite.Abstractions.Models.Manage.ThemeBuilder.GlobalTheme;

/// <summary>
/// Per-variant alert colors. Background, text, and border are
/// controlled together because they must maintain the contrast
/// relationship that defines the alert kind · a "success" alert's
/// foreground text might be dark green on a pale green background,
/// and changing one without the others may break that contrast.
/// Three variants ship: <see cref="ThemeGlobal.AlertSuccess"/>,
/// <see cref="ThemeGlobal.AlertWarning"/>, and <see cref="ThemeGlobal.AlertDanger"/>.
/// </summary>
public sealed class ThemeAlertVariant
{
    public string Background { get; set; } = "";
    public string Color { get; set; } = "";

    /// <summary>
    /// Border of the alert · color, radius, and width.
    /// </summary>
    public CssBorder Border { get; set; } = new CssBorder();
}
