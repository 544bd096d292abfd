using IdentitySuite.Abstractions.Models.Manage.ThemeBuilder.ModelBase;

namespace IdentitySuite.Abstractions.Models.Manage.ThemeBuilder.GlobalTheme;

public sealed class ThemeGlobal
{
    // ----- Default body -----

    /// <summary>
    /// Base body typography, background, and foreground color. Cascades
    /// to every element that does not override them directly.
    /// </summary>
    public ThemeDefault Default { get; set; } = new ThemeDefault();

    // ----- Form input -----

    /// <summary>
    /// Global input (form field) styling applied to all &lt;input&gt; elements.
    /// </summary>
    public ThemeInput Input { get; set; } = new ThemeInput();

    // ----- Buttons (normal) -----

    /// <summary>
    /// Global button styling shared across all Button variants.
    /// </summary>
    public ThemeButton Button { get; set; } = new ThemeButton();

    /// <summary>
    /// State colors (normal, hover, active, disabled) for the primary button variant.
    /// </summary>
    public CssStateColors ButtonPrimary { get; set; } = new CssStateColors();

    /// <summary>
    /// State colors (normal, hover, active, disabled) for the outline button variant.
    /// </summary>
    public CssStateColors ButtonOutline { get; set; } = new CssStateColors();
    
    /// <summary>
    /// State colors (normal, hover, active, disabled) for the danger button variant.
    /// </summary>
    public CssStateColors ButtonDanger { get; set; } = new CssStateColors();
    

    // ----- Social Button -----
    /// <summary>
    /// Global styling for a social button.
    /// </summary>
    public ThemeSocialButton SocialButton { get; set; } = new ThemeSocialButton();

    // ----- Generic link element (anchors) -----
    /// <summary>
    /// Global anchor (&lt;a&gt;) styling applied outside of social buttons.
    /// </summary>
    public ThemeLink Link { get; set; } = new ThemeLink();
    
    
    /// <summary>
    /// Global field-level validation message styling (typical use is
    /// &lt;ValidationMessage For="@( ... )" /&gt; under each input).
    /// </summary>
    public ThemeValidation Validation { get; set; } = new ThemeValidation();

    /// <summary>
    /// Alert block shape (padding + margin). Variants below control
    /// the color schemes.
    /// </summary>
    public ThemeAlert Alert { get; set; } = new ThemeAlert();

    /// <summary>
    /// Alert color scheme · success variant (green-ish by default).
    /// </summary>
    public ThemeAlertVariant AlertSuccess { get; set; } = new ThemeAlertVariant();

    /// <summary>
    /// Alert color scheme · warning variant (amber-ish by default).
    /// Reserved for in-context warnings (e.g., the one-time-backup-
    /// codes "save these now" banner).
    /// </summary>
    public ThemeAlertVariant AlertWarning { get; set; } = new ThemeAlertVariant();

    /// <summary>
    /// Alert color scheme · danger variant (red-ish by default).
    /// Used for inline error/destructive messages and as the
    /// structural shape denominator for the form-level
    /// <c>ValidationSummary</c> banner (which targets <c>.alert-danger</c>).
    /// </summary>
    public ThemeAlertVariant AlertDanger { get; set; } = new ThemeAlertVariant();
    
    // ----- Switch / toggle form controls -----

    /// <summary>
    /// Switch / toggle form-control styling. The filled track color
    /// when checked is <c>--brand-primary</c> by design.
    /// </summary>
    public ThemeSwitch Switch { get; set; } = new ThemeSwitch();
}
