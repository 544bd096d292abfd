/*
 * Converts a theme, held as three nested groups of settings (global form controls, the
 * authentication pages and the account-management pages), to and from a block of CSS custom
 * properties. ToCssVariables writes @import lines for the non-default font families that
 * CollectFonts gathers through AddFont, then one :root block with one variable per setting.
 * FromCssVariables goes the other way: ParseRootVariables and its two generated regexes build a
 * name-to-value map, and a fresh model is filled from that map. A setting survives the round trip
 * only if the variable name it is written under matches the name it is read from. Settings whose
 * name is missing from the parsed CSS take a per-setting default, and some of those defaults
 * borrow another variable's value.
 */
using System.Text.RegularExpressions;
using IdentitySuite.Abstractions.Constants;
using IdentitySuite.Abstractions.Models.Manage.ThemeBuilder.AuthenticationFlow;
using IdentitySuite.Abstractions.Models.Manage.ThemeBuilder.GlobalTheme;
using IdentitySuite.Abstractions.Models.Manage.ThemeBuilder.ManageAccount;
namespace IdentitySuite.Abstractions.Models.Manage.ThemeBuilder
{
	public partial class ThemeModel
	{
		/// <summary>
		/// Created eagerly, so the property is not null after construction. FromCssVariables writes
		/// into this instance through a nested initializer without new, and ToCssVariables and
		/// CollectFonts dereference it without checks. Assigning null here later would make both of
		/// those methods throw NullReferenceException.
		/// </summary>
		public ThemeGlobal Global { get; set; } = new();
		/// <summary>
		/// Holds the settings written as the --page-*, --brand-* and --form-card-* variables. Like
		/// Global, it must stay non-null for ToCssVariables and CollectFonts.
		/// </summary>
		public ThemeAuthFlow AuthFlow { get; set; } = new();
		/// <summary>
		/// Holds the settings for the --manage-* variables. On read-back, several of them fall back
		/// to the matching authentication-page or primary-button variables when their own name is
		/// absent, so a theme that only sets the auth cards styles the manage cards the same way.
		/// </summary>
		public ThemeManage Manage { get; set; } = new();
		public string ToCssVariables()
		{
			// Lines are appended with AppendLine, so each ends with the running platform's
			// newline. A stray carriage return before a newline is removed by the Trim in
			// ParseRootVariables, so both kinds of line ending read back the same.
			var sb = new System.Text.StringBuilder();
			// import collected Google Fonts
			var fonts = CollectFonts();
			// Writes one @import per distinct family. The order follows HashSet enumeration, which
			// is not guaranteed to match the order in which CollectFonts added the families.
			foreach (var font in fonts)
			{
				// Only spaces are replaced, each by '+': 'Open Sans' becomes family=Open+Sans. The
				// whole setting is treated as a single family name, so a stack such as 'Roboto,
				// sans-serif' becomes family=Roboto,+sans-serif. No other characters are
				// URL-encoded.
				sb.AppendLine($"@import url('https://fonts.googleapis.com/css2?family={font.Replace(' ', '+')}&display=swap');");
			}
			// The blank separator line is added only when at least one import was written, so a
			// theme with no custom fonts starts directly with ':root {'. ParseRoot ignores
			// everything before ':root', so neither the imports nor this line affect
			// FromCssVariables.
			if (fonts.Count > 0) sb.AppendLine();
			// All variables go into :root, so any rule in the document can read them with var().
			// FromCssVariables reads only this block and nothing outside it.
			sb.AppendLine(":root {");
			// global
			sb.AppendLine("    --header: 0px;");
			// Together with --header on the line above, these two are fixed at 0px rather than
			// taken from the model. FromCssVariables has no setting to read them into, so editing
			// them in the CSS does not change a parsed model.
			sb.AppendLine("    --footer: 0px;");
			// Each setting becomes one 'name: value;' line. On read-back, ParseVariable takes the
			// value up to the first ';', '}' or newline, so a value containing ';' (for example
			// inside a url() or a quoted string) is cut at that point.
			sb.AppendLine($"    --form-default-bg: {Global.Default.BackgroundColor};");
			sb.AppendLine($"    --form-default-color: {Global.Default.Color};");
			sb.AppendLine($"    --form-default-border-color: {Global.Default.Border.Color};");
			sb.AppendLine($"    --form-default-border-radius: {Global.Default.Border.Radius};");
			sb.AppendLine($"    --form-default-border-width: {Global.Default.Border.Width};");
			// The three --form-default-font-* values come from Global.Default.Font. The family
			// also feeds CollectFonts, so a family here that is not a default font adds an @import
			// line at the top.
			sb.AppendLine($"    --form-default-font-size: {Global.Default.Font.Size};");
			sb.AppendLine($"    --form-default-font-weight: {Global.Default.Font.Weight};");
			sb.AppendLine($"    --form-default-font-family: {Global.Default.Font.Family};");
			// Input settings. On read-back, --form-input-margin defaults to '0rem 0rem 1rem' when
			// absent; the other input variables default to an empty string.
			sb.AppendLine($"    --form-input-bg: {Global.Input.Background};");
			sb.AppendLine($"    --form-input-color: {Global.Input.Color};");
			sb.AppendLine($"    --form-input-focus-shadow: {Global.Input.FocusShadow};");
			sb.AppendLine($"    --form-input-border-color: {Global.Input.Border.Color};");
			sb.AppendLine($"    --form-input-border-radius: {Global.Input.Border.Radius};");
			sb.AppendLine($"    --form-input-border-width: {Global.Input.Border.Width};");
			sb.AppendLine($"    --form-input-font-size: {Global.Input.Font.Size};");
			sb.AppendLine($"    --form-input-font-weight: {Global.Input.Font.Weight};");
			sb.AppendLine($"    --form-input-font-family: {Global.Input.Font.Family};");
			sb.AppendLine($"    --form-input-padding: {Global.Input.Spacing.Padding};");
			sb.AppendLine($"    --form-input-margin: {Global.Input.Spacing.Margin};");
			// The shared button block carries shape, font, spacing and transition but no colours;
			// the colours come from the ButtonPrimary, ButtonOutline and ButtonDanger variants
			// below. A missing --form-btn-margin reads back as '0rem 0rem 1rem'.
			sb.AppendLine($"    --form-btn-border-radius: {Global.Button.Border.Radius};");
			sb.AppendLine($"    --form-btn-border-width: {Global.Button.Border.Width};");
			sb.AppendLine($"    --form-btn-font-size: {Global.Button.Font.Size};");
			sb.AppendLine($"    --form-btn-font-weight: {Global.Button.Font.Weight};");
			sb.AppendLine($"    --form-btn-font-family: {Global.Button.Font.Family};");
			sb.AppendLine($"    --form-btn-padding: {Global.Button.Spacing.Padding};");
			sb.AppendLine($"    --form-btn-margin: {Global.Button.Spacing.Margin};");
			// Duration, delay and timing function are written as three separate variables rather
			// than one transition shorthand, and each defaults to an empty string on read-back.
			sb.AppendLine($"    --form-btn-transition-duration: {Global.Button.Transition.Duration};");
			sb.AppendLine($"    --form-btn-transition-delay: {Global.Button.Transition.Delay};");
			sb.AppendLine($"    --form-btn-transition-timing: {Global.Button.Transition.TimingFunction};");
			// btn variants
			sb.AppendLine($"    --form-btn-primary-bg: {Global.ButtonPrimary.Bg};");
			// The primary variant's values are also used as fallbacks on read-back. A missing
			// --social-btn-color takes --form-btn-primary-bg, and the manage navigation's selected
			// button takes the primary button's background, colour and border colours.
			sb.AppendLine($"    --form-btn-primary-color: {Global.ButtonPrimary.Color};");
			sb.AppendLine($"    --form-btn-primary-border-color: {Global.ButtonPrimary.BorderColor};");
			sb.AppendLine($"    --form-btn-primary-hover-bg: {Global.ButtonPrimary.HoverBg};");
			sb.AppendLine($"    --form-btn-primary-hover-color: {Global.ButtonPrimary.HoverColor};");
			sb.AppendLine($"    --form-btn-primary-hover-border-color: {Global.ButtonPrimary.HoverBorderColor};");
			sb.AppendLine($"    --form-btn-primary-active-bg: {Global.ButtonPrimary.ActiveBg};");
			sb.AppendLine($"    --form-btn-primary-active-color: {Global.ButtonPrimary.ActiveColor};");
			sb.AppendLine($"    --form-btn-primary-active-border-color: {Global.ButtonPrimary.ActiveBorderColor};");
			sb.AppendLine($"    --form-btn-primary-disabled-bg: {Global.ButtonPrimary.DisabledBg};");
			sb.AppendLine($"    --form-btn-primary-disabled-color: {Global.ButtonPrimary.DisabledColor};");
			sb.AppendLine($"    --form-btn-primary-disabled-border-color: {Global.ButtonPrimary.DisabledBorderColor};");
			sb.AppendLine($"    --form-btn-primary-focus-shadow: {Global.ButtonPrimary.FocusShadow};");
			// The outline and danger variants fill the same thirteen slots as the primary one:
			// base, hover, active and disabled background, colour and border colour, plus a focus
			// shadow. FromCssVariables reads all three variants with empty-string defaults.
			sb.AppendLine($"    --form-btn-outline-bg: {Global.ButtonOutline.Bg};");
			sb.AppendLine($"    --form-btn-outline-color: {Global.ButtonOutline.Color};");
			sb.AppendLine($"    --form-btn-outline-border-color: {Global.ButtonOutline.BorderColor};");
			sb.AppendLine($"    --form-btn-outline-hover-bg: {Global.ButtonOutline.HoverBg};");
			sb.AppendLine($"    --form-btn-outline-hover-color: {Global.ButtonOutline.HoverColor};");
			sb.AppendLine($"    --form-btn-outline-hover-border-color: {Global.ButtonOutline.HoverBorderColor};");
			sb.AppendLine($"    --form-btn-outline-active-bg: {Global.ButtonOutline.ActiveBg};");
			sb.AppendLine($"    --form-btn-outline-active-color: {Global.ButtonOutline.ActiveColor};");
			sb.AppendLine($"    --form-btn-outline-active-border-color: {Global.ButtonOutline.ActiveBorderColor};");
			sb.AppendLine($"    --form-btn-outline-disabled-bg: {Global.ButtonOutline.DisabledBg};");
			sb.AppendLine($"    --form-btn-outline-disabled-color: {Global.ButtonOutline.DisabledColor};");
			sb.AppendLine($"    --form-btn-outline-disabled-border-color: {Global.ButtonOutline.DisabledBorderColor};");
			sb.AppendLine($"    --form-btn-outline-focus-shadow: {Global.ButtonOutline.FocusShadow};");
			sb.AppendLine($"    --form-btn-danger-bg: {Global.ButtonDanger.Bg};");
			sb.AppendLine($"    --form-btn-danger-color: {Global.ButtonDanger.Color};");
			sb.AppendLine($"    --form-btn-danger-border-color: {Global.ButtonDanger.BorderColor};");
			sb.AppendLine($"    --form-btn-danger-hover-bg: {Global.ButtonDanger.HoverBg};");
			sb.AppendLine($"    --form-btn-danger-hover-color: {Global.ButtonDanger.HoverColor};");
			sb.AppendLine($"    --form-btn-danger-hover-border-color: {Global.ButtonDanger.HoverBorderColor};");
			sb.AppendLine($"    --form-btn-danger-active-bg: {Global.ButtonDanger.ActiveBg};");
			sb.AppendLine($"    --form-btn-danger-active-color: {Global.ButtonDanger.ActiveColor};");
			sb.AppendLine($"    --form-btn-danger-active-border-color: {Global.ButtonDanger.ActiveBorderColor};");
			sb.AppendLine($"    --form-btn-danger-disabled-bg: {Global.ButtonDanger.DisabledBg};");
			sb.AppendLine($"    --form-btn-danger-disabled-color: {Global.ButtonDanger.DisabledColor};");
			sb.AppendLine($"    --form-btn-danger-disabled-border-color: {Global.ButtonDanger.DisabledBorderColor};");
			sb.AppendLine($"    --form-btn-danger-focus-shadow: {Global.ButtonDanger.FocusShadow};");
			// social buttons
			sb.AppendLine($"    --social-layout: {Global.SocialButton.Layout};");
			// Social layout values are written verbatim. On read-back, missing names default to
			// 'row' for --social-layout, 'none' for --social-show-label, 'column' for
			// --social-btn-direction and '2rem' for --social-icon-size, whereas most other
			// settings default to an empty string.
			sb.AppendLine($"    --social-show-label: {Global.SocialButton.ShowLabel};");
			sb.AppendLine($"    --social-btn-direction: {Global.SocialButton.ButtonDirection};");
			sb.AppendLine($"    --social-icon-size: {Global.SocialButton.IconSize};");
			sb.AppendLine($"    --social-btn-bg: {Global.SocialButton.Colors.Bg};");
			// When --social-btn-color is absent, FromCssVariables uses --form-btn-primary-bg
			// instead, and --social-btn-hover-color falls back to --form-btn-primary-hover-bg. A
			// missing --social-btn-border-color becomes 'transparent'. Example: CSS containing
			// '--form-btn-primary-bg: #0d6efd;' and no social colour reads back with
			// SocialButton.Colors.Color set to '#0d6efd'.
			sb.AppendLine($"    --social-btn-color: {Global.SocialButton.Colors.Color};");
			sb.AppendLine($"    --social-btn-border-color: {Global.SocialButton.Colors.BorderColor};");
			sb.AppendLine($"    --social-btn-hover-bg: {Global.SocialButton.Colors.HoverBg};");
			sb.AppendLine($"    --social-btn-hover-color: {Global.SocialButton.Colors.HoverColor};");
			sb.AppendLine($"    --social-btn-hover-border-color: {Global.SocialButton.Colors.HoverBorderColor};");
			sb.AppendLine($"    --social-btn-active-bg: {Global.SocialButton.Colors.ActiveBg};");
			sb.AppendLine($"    --social-btn-active-color: {Global.SocialButton.Colors.ActiveColor};");
			sb.AppendLine($"    --social-btn-active-border-color: {Global.SocialButton.Colors.ActiveBorderColor};");
			sb.AppendLine($"    --social-btn-disabled-bg: {Global.SocialButton.Colors.DisabledBg};");
			sb.AppendLine($"    --social-btn-disabled-color: {Global.SocialButton.Colors.DisabledColor};");
			sb.AppendLine($"    --social-btn-disabled-border-color: {Global.SocialButton.Colors.DisabledBorderColor};");
			sb.AppendLine($"    --social-btn-focus-shadow: {Global.SocialButton.Colors.FocusShadow};");
			// Social border radius and width read back as '0' when absent, and --social-btn-margin
			// reads back as '0.5rem 0rem'.
			sb.AppendLine($"    --social-btn-border-radius: {Global.SocialButton.Border.Radius};");
			sb.AppendLine($"    --social-btn-border-width: {Global.SocialButton.Border.Width};");
			sb.AppendLine($"    --social-btn-font-size: {Global.SocialButton.Font.Size};");
			sb.AppendLine($"    --social-btn-font-weight: {Global.SocialButton.Font.Weight};");
			// The social button family is one of the families CollectFonts checks, so a
			// non-default value here also produces an @import line.
			sb.AppendLine($"    --social-btn-font-family: {Global.SocialButton.Font.Family};");
			sb.AppendLine($"    --social-btn-padding: {Global.SocialButton.Spacing.Padding};");
			sb.AppendLine($"    --social-btn-margin: {Global.SocialButton.Spacing.Margin};");
			sb.AppendLine($"    --social-btn-transition-duration: {Global.SocialButton.Transition.Duration};");
			sb.AppendLine($"    --social-btn-transition-delay: {Global.SocialButton.Transition.Delay};");
			sb.AppendLine($"    --social-btn-transition-timing: {Global.SocialButton.Transition.TimingFunction};");
			// link
			sb.AppendLine($"    --form-link-color: {Global.Link.Color};");
			// Links add FontStyle and TextDecoration to the shared font trio. --form-link-margin
			// reads back as '0rem 0rem 1rem' when absent.
			sb.AppendLine($"    --form-link-hover-color: {Global.Link.HoverColor};");
			sb.AppendLine($"    --form-link-active-color: {Global.Link.ActiveColor};");
			sb.AppendLine($"    --form-link-font-size: {Global.Link.Font.Size};");
			sb.AppendLine($"    --form-link-font-weight: {Global.Link.Font.Weight};");
			sb.AppendLine($"    --form-link-font-family: {Global.Link.Font.Family};");
			sb.AppendLine($"    --form-link-font-style: {Global.Link.FontStyle};");
			sb.AppendLine($"    --form-link-text-decoration: {Global.Link.TextDecoration};");
			sb.AppendLine($"    --form-link-margin: {Global.Link.Margin};");
			sb.AppendLine($"    --form-link-transition-duration: {Global.Link.Transition.Duration};");
			sb.AppendLine($"    --form-link-transition-delay: {Global.Link.Transition.Delay};");
			sb.AppendLine($"    --form-link-transition-timing: {Global.Link.Transition.TimingFunction};");
			// validation
			sb.AppendLine($"    --form-validation-color: {Global.Validation.Color};");
			sb.AppendLine($"    --form-validation-font-size: {Global.Validation.Font.Size};");
			sb.AppendLine($"    --form-validation-font-weight: {Global.Validation.Font.Weight};");
			sb.AppendLine($"    --form-validation-font-family: {Global.Validation.Font.Family};");
			sb.AppendLine($"    --form-validation-font-style: {Global.Validation.FontStyle};");
			// alerts base
			sb.AppendLine($"    --form-alert-padding: {Global.Alert.Padding};");
			sb.AppendLine($"    --form-alert-margin: {Global.Alert.Margin};");
			sb.AppendLine($"    --form-alert-success-bg: {Global.AlertSuccess.Background};");
			sb.AppendLine($"    --form-alert-success-color: {Global.AlertSuccess.Color};");
			sb.AppendLine($"    --form-alert-success-border-color: {Global.AlertSuccess.Border.Color};");
			sb.AppendLine($"    --form-alert-success-border-radius: {Global.AlertSuccess.Border.Radius};");
			sb.AppendLine($"    --form-alert-success-border-width: {Global.AlertSuccess.Border.Width};");
			sb.AppendLine($"    --form-alert-warning-bg: {Global.AlertWarning.Background};");
			sb.AppendLine($"    --form-alert-warning-color: {Global.AlertWarning.Color};");
			sb.AppendLine($"    --form-alert-warning-border-color: {Global.AlertWarning.Border.Color};");
			sb.AppendLine($"    --form-alert-warning-border-radius: {Global.AlertWarning.Border.Radius};");
			sb.AppendLine($"    --form-alert-warning-border-width: {Global.AlertWarning.Border.Width};");
			sb.AppendLine($"    --form-alert-danger-bg: {Global.AlertDanger.Background};");
			sb.AppendLine($"    --form-alert-danger-color: {Global.AlertDanger.Color};");
			sb.AppendLine($"    --form-alert-danger-border-color: {Global.AlertDanger.Border.Color};");
			sb.AppendLine($"    --form-alert-danger-border-radius: {Global.AlertDanger.Border.Radius};");
			sb.AppendLine($"    --form-alert-danger-border-width: {Global.AlertDanger.Border.Width};");
			// switch
			sb.AppendLine($"    --form-switch-border-color: {Global.Switch.BorderColor};");
			sb.AppendLine($"    --form-switch-checked-bg: {Global.Switch.CheckedBg};");
			sb.AppendLine($"    --form-switch-unchecked-bg: {Global.Switch.UncheckedBg};");
			sb.AppendLine($"    --form-switch-focus-shadow: {Global.Switch.FocusShadow};");
			sb.AppendLine($"    --form-switch-margin: {Global.Switch.Margin};");
			// auth flow page
			sb.AppendLine($"    --page-bg: {AuthFlow.Page.Background};");
			// The page container background defaults to '#ffffff' on read-back; its size, shadow,
			// margin and border default to empty strings.
			sb.AppendLine($"    --page-container-width: {AuthFlow.PageContainer.Width};");
			sb.AppendLine($"    --page-container-height: {AuthFlow.PageContainer.Height};");
			sb.AppendLine($"    --page-container-min-width: {AuthFlow.PageContainer.MinWidth};");
			sb.AppendLine($"    --page-container-max-width: {AuthFlow.PageContainer.MaxWidth};");
			sb.AppendLine($"    --page-container-bg: {AuthFlow.PageContainer.Background};");
			sb.AppendLine($"    --page-container-box-shadow: {AuthFlow.PageContainer.BoxShadow};");
			sb.AppendLine($"    --page-container-margin: {AuthFlow.PageContainer.Margin};");
			sb.AppendLine($"    --page-container-border-color: {AuthFlow.PageContainer.Border.Color};");
			sb.AppendLine($"    --page-container-border-radius: {AuthFlow.PageContainer.Border.Radius};");
			sb.AppendLine($"    --page-container-border-width: {AuthFlow.PageContainer.Border.Width};");
			sb.AppendLine($"    --brand-panel-bg: {AuthFlow.BrandPanel.Background};");
			sb.AppendLine($"    --brand-panel-box-shadow: {AuthFlow.BrandPanel.BoxShadow};");
			sb.AppendLine($"    --brand-panel-padding: {AuthFlow.BrandPanel.Padding};");
			sb.AppendLine($"    --brand-panel-max-width: {AuthFlow.BrandPanel.MaxWidth};");
			sb.AppendLine($"    --brand-panel-min-width: {AuthFlow.BrandPanel.MinWidth};");
			sb.AppendLine($"    --brand-panel-border-color: {AuthFlow.BrandPanel.Border.Color};");
			sb.AppendLine($"    --brand-panel-border-radius: {AuthFlow.BrandPanel.Border.Radius};");
			sb.AppendLine($"    --brand-panel-border-width: {AuthFlow.BrandPanel.Border.Width};");
			// Logo placement is written as separate position, offset, translate and margin
			// variables, and every logo setting reads back as an empty string when absent.
			sb.AppendLine($"    --brand-logo-position: {AuthFlow.BrandPanel.Logo.Position};");
			sb.AppendLine($"    --brand-logo-width: {AuthFlow.BrandPanel.Logo.Width};");
			sb.AppendLine($"    --brand-logo-height: {AuthFlow.BrandPanel.Logo.Height};");
			sb.AppendLine($"    --brand-logo-object-fit: {AuthFlow.BrandPanel.Logo.ObjectFit};");
			sb.AppendLine($"    --brand-logo-top: {AuthFlow.BrandPanel.Logo.Top};");
			sb.AppendLine($"    --brand-logo-left: {AuthFlow.BrandPanel.Logo.Left};");
			sb.AppendLine($"    --brand-logo-right: {AuthFlow.BrandPanel.Logo.Right};");
			sb.AppendLine($"    --brand-logo-bottom: {AuthFlow.BrandPanel.Logo.Bottom};");
			sb.AppendLine($"    --brand-logo-translate-x: {AuthFlow.BrandPanel.Logo.TranslateX};");
			sb.AppendLine($"    --brand-logo-translate-y: {AuthFlow.BrandPanel.Logo.TranslateY};");
			sb.AppendLine($"    --brand-logo-margin: {AuthFlow.BrandPanel.Logo.Margin};");
			// The variable is named drop-shadow but is filled from Logo.BoxShadow, and
			// FromCssVariables maps --brand-logo-drop-shadow back to that same property, so the
			// round trip is consistent.
			sb.AppendLine($"    --brand-logo-drop-shadow: {AuthFlow.BrandPanel.Logo.BoxShadow};");
			sb.AppendLine($"    --brand-title-color: {AuthFlow.BrandPanel.Title.Color};");
			sb.AppendLine($"    --brand-title-font-size: {AuthFlow.BrandPanel.Title.FontSize};");
			sb.AppendLine($"    --brand-title-font-weight: {AuthFlow.BrandPanel.Title.FontWeight};");
			// The brand title and subtitle font families are written as variables but are not
			// among the values CollectFonts reads, so they produce no @import line.
			sb.AppendLine($"    --brand-title-font-family: {AuthFlow.BrandPanel.Title.FontFamily};");
			sb.AppendLine($"    --brand-title-margin: {AuthFlow.BrandPanel.Title.Margin};");
			sb.AppendLine($"    --brand-title-shadow: {AuthFlow.BrandPanel.Title.TextShadow};");
			sb.AppendLine($"    --brand-title-text-align: {AuthFlow.BrandPanel.Title.TextAlign};");
			sb.AppendLine($"    --brand-subtitle-color: {AuthFlow.BrandPanel.SubTitle.Color};");
			sb.AppendLine($"    --brand-subtitle-font-size: {AuthFlow.BrandPanel.SubTitle.FontSize};");
			sb.AppendLine($"    --brand-subtitle-font-weight: {AuthFlow.BrandPanel.SubTitle.FontWeight};");
			sb.AppendLine($"    --brand-subtitle-font-family: {AuthFlow.BrandPanel.SubTitle.FontFamily};");
			sb.AppendLine($"    --brand-subtitle-margin: {AuthFlow.BrandPanel.SubTitle.Margin};");
			sb.AppendLine($"    --brand-subtitle-shadow: {AuthFlow.BrandPanel.SubTitle.TextShadow};");
			sb.AppendLine($"    --brand-subtitle-text-align: {AuthFlow.BrandPanel.SubTitle.TextAlign};");
			// --form-card-min-width reads back as '24rem' when absent. The card's box shadow and
			// border values are also the fallbacks for the matching --manage-card-* variables.
			sb.AppendLine($"    --form-card-width: {AuthFlow.Card.Width};");
			sb.AppendLine($"    --form-card-height: {AuthFlow.Card.Height};");
			sb.AppendLine($"    --form-card-min-width: {AuthFlow.Card.MinWidth};");
			sb.AppendLine($"    --form-card-max-width: {AuthFlow.Card.MaxWidth};");
			sb.AppendLine($"    --form-card-box-shadow: {AuthFlow.Card.BoxShadow};");
			sb.AppendLine($"    --form-card-border-color: {AuthFlow.Card.Border.Color};");
			sb.AppendLine($"    --form-card-border-radius: {AuthFlow.Card.Border.Radius};");
			sb.AppendLine($"    --form-card-border-width: {AuthFlow.Card.Border.Width};");
			// The auth card header background defaults to '#ffffff' and its padding to '0.75rem'
			// on read-back. Its background and colour are the fallbacks for the manage card
			// header.
			sb.AppendLine($"    --form-card-header-bg: {AuthFlow.CardHeader.Background};");
			sb.AppendLine($"    --form-card-header-color: {AuthFlow.CardHeader.Color};");
			sb.AppendLine($"    --form-card-header-font-size: {AuthFlow.CardHeader.Font.Size};");
			sb.AppendLine($"    --form-card-header-font-weight: {AuthFlow.CardHeader.Font.Weight};");
			sb.AppendLine($"    --form-card-header-font-family: {AuthFlow.CardHeader.Font.Family};");
			sb.AppendLine($"    --form-card-header-padding: {AuthFlow.CardHeader.Spacing.Padding};");
			sb.AppendLine($"    --form-card-header-margin: {AuthFlow.CardHeader.Spacing.Margin};");
			// The card body background defaults to '#ffffff' and its padding to '1rem'. This
			// background is the fallback for both --manage-card-body-bg and --manage-nav-bg.
			sb.AppendLine($"    --form-card-body-bg: {AuthFlow.CardBody.Background};");
			sb.AppendLine($"    --form-card-body-color: {AuthFlow.CardBody.Color};");
			sb.AppendLine($"    --form-card-body-font-size: {AuthFlow.CardBody.Font.Size};");
			sb.AppendLine($"    --form-card-body-font-weight: {AuthFlow.CardBody.Font.Weight};");
			sb.AppendLine($"    --form-card-body-font-family: {AuthFlow.CardBody.Font.Family};");
			sb.AppendLine($"    --form-card-body-padding: {AuthFlow.CardBody.Spacing.Padding};");
			sb.AppendLine($"    --form-card-body-margin: {AuthFlow.CardBody.Spacing.Margin};");
			// manage
			sb.AppendLine($"    --manage-page-bg: {Manage.Page.Background};");
			// Manage card width and max width default to '100%' and '1200px' on read-back, whereas
			// the auth card width has no default.
			sb.AppendLine($"    --manage-card-width: {Manage.Card.Width};");
			sb.AppendLine($"    --manage-card-height: {Manage.Card.Height};");
			sb.AppendLine($"    --manage-card-min-width: {Manage.Card.MinWidth};");
			sb.AppendLine($"    --manage-card-max-width: {Manage.Card.MaxWidth};");
			sb.AppendLine($"    --manage-card-box-shadow: {Manage.Card.BoxShadow};");
			sb.AppendLine($"    --manage-card-border-color: {Manage.Card.Border.Color};");
			sb.AppendLine($"    --manage-card-border-radius: {Manage.Card.Border.Radius};");
			sb.AppendLine($"    --manage-card-border-width: {Manage.Card.Border.Width};");
			// Only the manage header's background and colour fall back to the auth card header;
			// its font settings do not. Its padding defaults to '0.75rem'.
			sb.AppendLine($"    --manage-card-header-bg: {Manage.CardHeader.Background};");
			sb.AppendLine($"    --manage-card-header-color: {Manage.CardHeader.Color};");
			sb.AppendLine($"    --manage-card-header-font-size: {Manage.CardHeader.Font.Size};");
			sb.AppendLine($"    --manage-card-header-font-weight: {Manage.CardHeader.Font.Weight};");
			sb.AppendLine($"    --manage-card-header-font-family: {Manage.CardHeader.Font.Family};");
			sb.AppendLine($"    --manage-card-header-padding: {Manage.CardHeader.Spacing.Padding};");
			sb.AppendLine($"    --manage-card-header-margin: {Manage.CardHeader.Spacing.Margin};");
			// The logo size is written under card-header names but is taken from Manage.Logo, not
			// Manage.CardHeader. Both values default to empty strings.
			sb.AppendLine($"    --manage-card-header-logo-height: {Manage.Logo.Height};");
			sb.AppendLine($"    --manage-card-header-logo-width: {Manage.Logo.Width};");
			sb.AppendLine($"    --manage-card-body-bg: {Manage.CardBody.Background};");
			sb.AppendLine($"    --manage-card-body-color: {Manage.CardBody.Color};");
			sb.AppendLine($"    --manage-card-body-font-size: {Manage.CardBody.Font.Size};");
			sb.AppendLine($"    --manage-card-body-font-weight: {Manage.CardBody.Font.Weight};");
			sb.AppendLine($"    --manage-card-body-font-family: {Manage.CardBody.Font.Family};");
			sb.AppendLine($"    --manage-card-body-padding: {Manage.CardBody.Spacing.Padding};");
			sb.AppendLine($"    --manage-card-body-margin: {Manage.CardBody.Spacing.Margin};");
			// The nav background falls back to --form-card-body-bg and then to '#ffffff', and the
			// nav border colour defaults to 'transparent'. Normal-button backgrounds and border
			// colours, plain and hover, also default to 'transparent', while the normal text
			// colours default to empty.
			sb.AppendLine($"    --manage-nav-bg: {Manage.Nav.Background};");
			sb.AppendLine($"    --manage-nav-group-label-color: {Manage.Nav.GroupLabelColor};");
			sb.AppendLine($"    --manage-nav-border-color: {Manage.Nav.BorderColor};");
			sb.AppendLine($"    --manage-nav-btn-normal-bg: {Manage.Nav.ButtonNormal.Bg};");
			sb.AppendLine($"    --manage-nav-btn-normal-color: {Manage.Nav.ButtonNormal.Color};");
			sb.AppendLine($"    --manage-nav-btn-normal-border-color: {Manage.Nav.ButtonNormal.BorderColor};");
			sb.AppendLine($"    --manage-nav-btn-normal-hover-bg: {Manage.Nav.ButtonNormal.HoverBg};");
			sb.AppendLine($"    --manage-nav-btn-normal-hover-color: {Manage.Nav.ButtonNormal.HoverColor};");
			sb.AppendLine($"    --manage-nav-btn-normal-hover-border-color: {Manage.Nav.ButtonNormal.HoverBorderColor};");
			// Selected nav buttons fall back to the primary button: background and hover
			// background both to --form-btn-primary-bg, colour and hover colour to
			// --form-btn-primary-color, border to --form-btn-primary-border-color, and hover
			// border to --form-btn-primary-hover-border-color.
			sb.AppendLine($"    --manage-nav-btn-selected-bg: {Manage.Nav.ButtonSelected.Bg};");
			sb.AppendLine($"    --manage-nav-btn-selected-color: {Manage.Nav.ButtonSelected.Color};");
			sb.AppendLine($"    --manage-nav-btn-selected-border-color: {Manage.Nav.ButtonSelected.BorderColor};");
			sb.AppendLine($"    --manage-nav-btn-selected-hover-bg: {Manage.Nav.ButtonSelected.HoverBg};");
			sb.AppendLine($"    --manage-nav-btn-selected-hover-color: {Manage.Nav.ButtonSelected.HoverColor};");
			sb.AppendLine($"    --manage-nav-btn-selected-hover-border-color: {Manage.Nav.ButtonSelected.HoverBorderColor};");
			// When absent, the nav button shape reads back as a '0.25rem' radius, a '1px' width,
			// '0.25rem 0.75rem' padding and a '0rem 0rem 0.25rem' margin. Its family is the last
			// one CollectFonts checks.
			sb.AppendLine($"    --manage-nav-btn-border-radius: {Manage.Nav.Button.Border.Radius};");
			sb.AppendLine($"    --manage-nav-btn-border-width: {Manage.Nav.Button.Border.Width};");
			sb.AppendLine($"    --manage-nav-btn-font-size: {Manage.Nav.Button.Font.Size};");
			sb.AppendLine($"    --manage-nav-btn-font-weight: {Manage.Nav.Button.Font.Weight};");
			sb.AppendLine($"    --manage-nav-btn-font-family: {Manage.Nav.Button.Font.Family};");
			sb.AppendLine($"    --manage-nav-btn-padding: {Manage.Nav.Button.Spacing.Padding};");
			sb.AppendLine($"    --manage-nav-btn-margin: {Manage.Nav.Button.Spacing.Margin};");
			sb.AppendLine($"    --manage-nav-btn-transition-duration: {Manage.Nav.Button.Transition.Duration};");
			sb.AppendLine($"    --manage-nav-btn-transition-delay: {Manage.Nav.Button.Transition.Delay};");
			sb.AppendLine($"    --manage-nav-btn-transition-timing: {Manage.Nav.Button.Transition.TimingFunction};");
			// Closes the :root rule. ParseRoot's lazy match ends at the first '}' after ':root',
			// which is this one as long as no value above contains '}'.
			sb.AppendLine("}");
			// Passing this text back to FromCssVariables restores the settings, trimmed of
			// surrounding whitespace, provided no value contains ';', '}' or a newline. A null
			// setting comes back as an empty string, not as its read-back default, because the
			// emitted name is still present.
			return sb.ToString();
		}
		/// <summary>
		/// Static factory: parses the first :root block of css into a map and builds a new model
		/// from it. Each property is looked up by its variable name, ignoring case.
		/// GetValueOrDefault applies the default only when a name is absent, so a name present with
		/// an empty value keeps the empty string. Input with no :root block gives a model in which
		/// every setting holds its default. A null css makes the regex match throw
		/// ArgumentNullException.
		/// </summary>
		public static ThemeModel FromCssVariables(string css)
		{
			// vars maps variable names to trimmed values; when a name occurs twice in the block,
			// the later value wins.
			var vars = ParseRootVariables(css);
			// The nested initializers without new assign into the Global, AuthFlow and Manage
			// instances, and their sub-objects, that already exist on construction. Each of those
			// objects must therefore be non-null at that point, or this throws
			// NullReferenceException. Where a second GetValueOrDefault is passed as the default,
			// it makes another variable the fallback; that inner lookup is evaluated even when the
			// outer name is present.
			return new ThemeModel
			{
				Global =
				{
					Default = { BackgroundColor = vars.GetValueOrDefault("--form-default-bg", ""), Color = vars.GetValueOrDefault("--form-default-color", ""), Border = { Color = vars.GetValueOrDefault("--form-default-border-color", ""), Radius = vars.GetValueOrDefault("--form-default-border-radius", ""), Width = vars.GetValueOrDefault("--form-default-border-width", "") }, Font = { Size = vars.GetValueOrDefault("--form-default-font-size", ""), Weight = vars.GetValueOrDefault("--form-default-font-weight", ""), Family = vars.GetValueOrDefault("--form-default-font-family", "") } },
					Input = { Background = vars.GetValueOrDefault("--form-input-bg", ""), Color = vars.GetValueOrDefault("--form-input-color", ""), FocusShadow = vars.GetValueOrDefault("--form-input-focus-shadow", ""), Border = { Color = vars.GetValueOrDefault("--form-input-border-color", ""), Radius = vars.GetValueOrDefault("--form-input-border-radius", ""), Width = vars.GetValueOrDefault("--form-input-border-width", "") }, Font = { Size = vars.GetValueOrDefault("--form-input-font-size", ""), Weight = vars.GetValueOrDefault("--form-input-font-weight", ""), Family = vars.GetValueOrDefault("--form-input-font-family", "") }, Spacing = { Padding = vars.GetValueOrDefault("--form-input-padding", ""), Margin = vars.GetValueOrDefault("--form-input-margin", "0rem 0rem 1rem") } },
					Button = { Border = { Radius = vars.GetValueOrDefault("--form-btn-border-radius", ""), Width = vars.GetValueOrDefault("--form-btn-border-width", "") }, Font = { Size = vars.GetValueOrDefault("--form-btn-font-size", ""), Weight = vars.GetValueOrDefault("--form-btn-font-weight", ""), Family = vars.GetValueOrDefault("--form-btn-font-family", "") }, Spacing = { Padding = vars.GetValueOrDefault("--form-btn-padding", ""), Margin = vars.GetValueOrDefault("--form-btn-margin", "0rem 0rem 1rem") }, Transition = { Duration = vars.GetValueOrDefault("--form-btn-transition-duration", ""), Delay = vars.GetValueOrDefault("--form-btn-transition-delay", ""), TimingFunction = vars.GetValueOrDefault("--form-btn-transition-timing", "") } },
					ButtonPrimary = { Bg = vars.GetValueOrDefault("--form-btn-primary-bg", ""), Color = vars.GetValueOrDefault("--form-btn-primary-color", ""), BorderColor = vars.GetValueOrDefault("--form-btn-primary-border-color", ""), HoverBg = vars.GetValueOrDefault("--form-btn-primary-hover-bg", ""), HoverColor = vars.GetValueOrDefault("--form-btn-primary-hover-color", ""), HoverBorderColor = vars.GetValueOrDefault("--form-btn-primary-hover-border-color", ""), ActiveBg = vars.GetValueOrDefault("--form-btn-primary-active-bg", ""), ActiveColor = vars.GetValueOrDefault("--form-btn-primary-active-color", ""), ActiveBorderColor = vars.GetValueOrDefault("--form-btn-primary-active-border-color", ""), DisabledBg = vars.GetValueOrDefault("--form-btn-primary-disabled-bg", ""), DisabledColor = vars.GetValueOrDefault("--form-btn-primary-disabled-color", ""), DisabledBorderColor = vars.GetValueOrDefault("--form-btn-primary-disabled-border-color", ""), FocusShadow = vars.GetValueOrDefault("--form-btn-primary-focus-shadow", "") },
					ButtonOutline = { Bg = vars.GetValueOrDefault("--form-btn-outline-bg", ""), Color = vars.GetValueOrDefault("--form-btn-outline-color", ""), BorderColor = vars.GetValueOrDefault("--form-btn-outline-border-color", ""), HoverBg = vars.GetValueOrDefault("--form-btn-outline-hover-bg", ""), HoverColor = vars.GetValueOrDefault("--form-btn-outline-hover-color", ""), HoverBorderColor = vars.GetValueOrDefault("--form-btn-outline-hover-border-color", ""), ActiveBg = vars.GetValueOrDefault("--form-btn-outline-active-bg", ""), ActiveColor = vars.GetValueOrDefault("--form-btn-outline-active-color", ""), ActiveBorderColor = vars.GetValueOrDefault("--form-btn-outline-active-border-color", ""), DisabledBg = vars.GetValueOrDefault("--form-btn-outline-disabled-bg", ""), DisabledColor = vars.GetValueOrDefault("--form-btn-outline-disabled-color", ""), DisabledBorderColor = vars.GetValueOrDefault("--form-btn-outline-disabled-border-color", ""), FocusShadow = vars.GetValueOrDefault("--form-btn-outline-focus-shadow", "") },
					ButtonDanger = { Bg = vars.GetValueOrDefault("--form-btn-danger-bg", ""), Color = vars.GetValueOrDefault("--form-btn-danger-color", ""), BorderColor = vars.GetValueOrDefault("--form-btn-danger-border-color", ""), HoverBg = vars.GetValueOrDefault("--form-btn-danger-hover-bg", ""), HoverColor = vars.GetValueOrDefault("--form-btn-danger-hover-color", ""), HoverBorderColor = vars.GetValueOrDefault("--form-btn-danger-hover-border-color", ""), ActiveBg = vars.GetValueOrDefault("--form-btn-danger-active-bg", ""), ActiveColor = vars.GetValueOrDefault("--form-btn-danger-active-color", ""), ActiveBorderColor = vars.GetValueOrDefault("--form-btn-danger-active-border-color", ""), DisabledBg = vars.GetValueOrDefault("--form-btn-danger-disabled-bg", ""), DisabledColor = vars.GetValueOrDefault("--form-btn-danger-disabled-color", ""), DisabledBorderColor = vars.GetValueOrDefault("--form-btn-danger-disabled-border-color", ""), FocusShadow = vars.GetValueOrDefault("--form-btn-danger-focus-shadow", "") },
					SocialButton = { Layout = vars.GetValueOrDefault("--social-layout", "row"), ShowLabel = vars.GetValueOrDefault("--social-show-label", "none"), ButtonDirection = vars.GetValueOrDefault("--social-btn-direction", "column"), IconSize = vars.GetValueOrDefault("--social-icon-size", "2rem"), Colors = { Bg = vars.GetValueOrDefault("--social-btn-bg", ""), Color = vars.GetValueOrDefault("--social-btn-color", vars.GetValueOrDefault("--form-btn-primary-bg", "")), BorderColor = vars.GetValueOrDefault("--social-btn-border-color", "transparent"), HoverBg = vars.GetValueOrDefault("--social-btn-hover-bg", ""), HoverColor = vars.GetValueOrDefault("--social-btn-hover-color", vars.GetValueOrDefault("--form-btn-primary-hover-bg", "")), HoverBorderColor = vars.GetValueOrDefault("--social-btn-hover-border-color", ""), ActiveBg = vars.GetValueOrDefault("--social-btn-active-bg", ""), ActiveColor = vars.GetValueOrDefault("--social-btn-active-color", ""), ActiveBorderColor = vars.GetValueOrDefault("--social-btn-active-border-color", ""), DisabledBg = vars.GetValueOrDefault("--social-btn-disabled-bg", ""), DisabledColor = vars.GetValueOrDefault("--social-btn-disabled-color", ""), DisabledBorderColor = vars.GetValueOrDefault("--social-btn-disabled-border-color", ""), FocusShadow = vars.GetValueOrDefault("--social-btn-focus-shadow", "") }, Border = { Radius = vars.GetValueOrDefault("--social-btn-border-radius", "0"), Width = vars.GetValueOrDefault("--social-btn-border-width", "0") }, Font = { Size = vars.GetValueOrDefault("--social-btn-font-size", ""), Weight = vars.GetValueOrDefault("--social-btn-font-weight", ""), Family = vars.GetValueOrDefault("--social-btn-font-family", "") }, Spacing = { Padding = vars.GetValueOrDefault("--social-btn-padding", ""), Margin = vars.GetValueOrDefault("--social-btn-margin", "0.5rem 0rem") }, Transition = { Duration = vars.GetValueOrDefault("--social-btn-transition-duration", ""), Delay = vars.GetValueOrDefault("--social-btn-transition-delay", ""), TimingFunction = vars.GetValueOrDefault("--social-btn-transition-timing", "") } },
					Link = { Color = vars.GetValueOrDefault("--form-link-color", ""), HoverColor = vars.GetValueOrDefault("--form-link-hover-color", ""), ActiveColor = vars.GetValueOrDefault("--form-link-active-color", ""), Font = { Size = vars.GetValueOrDefault("--form-link-font-size", ""), Weight = vars.GetValueOrDefault("--form-link-font-weight", ""), Family = vars.GetValueOrDefault("--form-link-font-family", "") }, FontStyle = vars.GetValueOrDefault("--form-link-font-style", ""), TextDecoration = vars.GetValueOrDefault("--form-link-text-decoration", ""), Margin = vars.GetValueOrDefault("--form-link-margin", "0rem 0rem 1rem"), Transition = { Duration = vars.GetValueOrDefault("--form-link-transition-duration", ""), Delay = vars.GetValueOrDefault("--form-link-transition-delay", ""), TimingFunction = vars.GetValueOrDefault("--form-link-transition-timing", "") } },
					Validation = { Color = vars.GetValueOrDefault("--form-validation-color", ""), Font = { Size = vars.GetValueOrDefault("--form-validation-font-size", ""), Weight = vars.GetValueOrDefault("--form-validation-font-weight", ""), Family = vars.GetValueOrDefault("--form-validation-font-family", "") }, FontStyle = vars.GetValueOrDefault("--form-validation-font-style", "") },
					Alert = { Padding = vars.GetValueOrDefault("--form-alert-padding", ""), Margin = vars.GetValueOrDefault("--form-alert-margin", "0rem 0rem 1rem") },
					AlertSuccess = { Background = vars.GetValueOrDefault("--form-alert-success-bg", ""), Color = vars.GetValueOrDefault("--form-alert-success-color", ""), Border = { Color = vars.GetValueOrDefault("--form-alert-success-border-color", ""), Radius = vars.GetValueOrDefault("--form-alert-success-border-radius", ""), Width = vars.GetValueOrDefault("--form-alert-success-border-width", "") } },
					AlertWarning = { Background = vars.GetValueOrDefault("--form-alert-warning-bg", ""), Color = vars.GetValueOrDefault("--form-alert-warning-color", ""), Border = { Color = vars.GetValueOrDefault("--form-alert-warning-border-color", ""), Radius = vars.GetValueOrDefault("--form-alert-warning-border-radius", ""), Width = vars.GetValueOrDefault("--form-alert-warning-border-width", "") } },
					AlertDanger = { Background = vars.GetValueOrDefault("--form-alert-danger-bg", ""), Color = vars.GetValueOrDefault("--form-alert-danger-color", ""), Border = { Color = vars.GetValueOrDefault("--form-alert-danger-border-color", ""), Radius = vars.GetValueOrDefault("--form-alert-danger-border-radius", ""), Width = vars.GetValueOrDefault("--form-alert-danger-border-width", "") } },
					Switch = { BorderColor = vars.GetValueOrDefault("--form-switch-border-color", ""), CheckedBg = vars.GetValueOrDefault("--form-switch-checked-bg", ""), UncheckedBg = vars.GetValueOrDefault("--form-switch-unchecked-bg", ""), FocusShadow = vars.GetValueOrDefault("--form-switch-focus-shadow", ""), Margin = vars.GetValueOrDefault("--form-switch-margin", "0rem 0rem 1rem") }
				},
				AuthFlow =
				{
					Page = { Background = vars.GetValueOrDefault("--page-bg", "#ffffff") },
					PageContainer = { Width = vars.GetValueOrDefault("--page-container-width", ""), Height = vars.GetValueOrDefault("--page-container-height", ""), MinWidth = vars.GetValueOrDefault("--page-container-min-width", ""), MaxWidth = vars.GetValueOrDefault("--page-container-max-width", ""), Background = vars.GetValueOrDefault("--page-container-bg", "#ffffff"), BoxShadow = vars.GetValueOrDefault("--page-container-box-shadow", ""), Margin = vars.GetValueOrDefault("--page-container-margin", ""), Border = { Color = vars.GetValueOrDefault("--page-container-border-color", ""), Radius = vars.GetValueOrDefault("--page-container-border-radius", ""), Width = vars.GetValueOrDefault("--page-container-border-width", "") } },
					BrandPanel = { Background = vars.GetValueOrDefault("--brand-panel-bg", ""), BoxShadow = vars.GetValueOrDefault("--brand-panel-box-shadow", ""), Padding = vars.GetValueOrDefault("--brand-panel-padding", ""), MaxWidth = vars.GetValueOrDefault("--brand-panel-max-width", ""), MinWidth = vars.GetValueOrDefault("--brand-panel-min-width", ""), Border = { Color = vars.GetValueOrDefault("--brand-panel-border-color", ""), Radius = vars.GetValueOrDefault("--brand-panel-border-radius", ""), Width = vars.GetValueOrDefault("--brand-panel-border-width", "") }, Logo = { Position = vars.GetValueOrDefault("--brand-logo-position", ""), Width = vars.GetValueOrDefault("--brand-logo-width", ""), Height = vars.GetValueOrDefault("--brand-logo-height", ""), ObjectFit = vars.GetValueOrDefault("--brand-logo-object-fit", ""), Top = vars.GetValueOrDefault("--brand-logo-top", ""), Left = vars.GetValueOrDefault("--brand-logo-left", ""), Right = vars.GetValueOrDefault("--brand-logo-right", ""), Bottom = vars.GetValueOrDefault("--brand-logo-bottom", ""), TranslateX = vars.GetValueOrDefault("--brand-logo-translate-x", ""), TranslateY = vars.GetValueOrDefault("--brand-logo-translate-y", ""), Margin = vars.GetValueOrDefault("--brand-logo-margin", ""), BoxShadow = vars.GetValueOrDefault("--brand-logo-drop-shadow", "") }, Title = { Color = vars.GetValueOrDefault("--brand-title-color", ""), FontSize = vars.GetValueOrDefault("--brand-title-font-size", ""), FontWeight = vars.GetValueOrDefault("--brand-title-font-weight", ""), FontFamily = vars.GetValueOrDefault("--brand-title-font-family", ""), Margin = vars.GetValueOrDefault("--brand-title-margin", ""), TextShadow = vars.GetValueOrDefault("--brand-title-shadow", ""), TextAlign = vars.GetValueOrDefault("--brand-title-text-align", "") }, SubTitle = { Color = vars.GetValueOrDefault("--brand-subtitle-color", ""), FontSize = vars.GetValueOrDefault("--brand-subtitle-font-size", ""), FontWeight = vars.GetValueOrDefault("--brand-subtitle-font-weight", ""), FontFamily = vars.GetValueOrDefault("--brand-subtitle-font-family", ""), Margin = vars.GetValueOrDefault("--brand-subtitle-margin", ""), TextShadow = vars.GetValueOrDefault("--brand-subtitle-shadow", ""), TextAlign = vars.GetValueOrDefault("--brand-subtitle-text-align", "") } },
					Card = { Width = vars.GetValueOrDefault("--form-card-width", ""), Height = vars.GetValueOrDefault("--form-card-height", ""), MinWidth = vars.GetValueOrDefault("--form-card-min-width", "24rem"), MaxWidth = vars.GetValueOrDefault("--form-card-max-width", ""), BoxShadow = vars.GetValueOrDefault("--form-card-box-shadow", ""), Border = { Color = vars.GetValueOrDefault("--form-card-border-color", ""), Radius = vars.GetValueOrDefault("--form-card-border-radius", ""), Width = vars.GetValueOrDefault("--form-card-border-width", "") } },
					CardHeader = { Background = vars.GetValueOrDefault("--form-card-header-bg", "#ffffff"), Color = vars.GetValueOrDefault("--form-card-header-color", ""), Font = { Size = vars.GetValueOrDefault("--form-card-header-font-size", ""), Weight = vars.GetValueOrDefault("--form-card-header-font-weight", ""), Family = vars.GetValueOrDefault("--form-card-header-font-family", "") }, Spacing = { Padding = vars.GetValueOrDefault("--form-card-header-padding", "0.75rem"), Margin = vars.GetValueOrDefault("--form-card-header-margin", "") } },
					CardBody = { Background = vars.GetValueOrDefault("--form-card-body-bg", "#ffffff"), Color = vars.GetValueOrDefault("--form-card-body-color", ""), Font = { Size = vars.GetValueOrDefault("--form-card-body-font-size", ""), Weight = vars.GetValueOrDefault("--form-card-body-font-weight", ""), Family = vars.GetValueOrDefault("--form-card-body-font-family", "") }, Spacing = { Padding = vars.GetValueOrDefault("--form-card-body-padding", "1rem"), Margin = vars.GetValueOrDefault("--form-card-body-margin", "") } }
				},
				Manage =
				{
					Page = { Background = vars.GetValueOrDefault("--manage-page-bg", vars.GetValueOrDefault("--page-bg", "#ffffff")) },
					Card = { Width = vars.GetValueOrDefault("--manage-card-width", "100%"), Height = vars.GetValueOrDefault("--manage-card-height", ""), MinWidth = vars.GetValueOrDefault("--manage-card-min-width", ""), MaxWidth = vars.GetValueOrDefault("--manage-card-max-width", "1200px"), BoxShadow = vars.GetValueOrDefault("--manage-card-box-shadow", vars.GetValueOrDefault("--form-card-box-shadow", "")), Border = { Color = vars.GetValueOrDefault("--manage-card-border-color", vars.GetValueOrDefault("--form-card-border-color", "")), Radius = vars.GetValueOrDefault("--manage-card-border-radius", vars.GetValueOrDefault("--form-card-border-radius", "")), Width = vars.GetValueOrDefault("--manage-card-border-width", vars.GetValueOrDefault("--form-card-border-width", "")) } },
					CardHeader = { Background = vars.GetValueOrDefault("--manage-card-header-bg", vars.GetValueOrDefault("--form-card-header-bg", "#ffffff")), Color = vars.GetValueOrDefault("--manage-card-header-color", vars.GetValueOrDefault("--form-card-header-color", "")), Font = { Size = vars.GetValueOrDefault("--manage-card-header-font-size", ""), Weight = vars.GetValueOrDefault("--manage-card-header-font-weight", ""), Family = vars.GetValueOrDefault("--manage-card-header-font-family", "") }, Spacing = { Padding = vars.GetValueOrDefault("--manage-card-header-padding", "0.75rem"), Margin = vars.GetValueOrDefault("--manage-card-header-margin", "") } },
					Logo = { Height = vars.GetValueOrDefault("--manage-card-header-logo-height", ""), Width = vars.GetValueOrDefault("--manage-card-header-logo-width", "") },
					CardBody = { Background = vars.GetValueOrDefault("--manage-card-body-bg", vars.GetValueOrDefault("--form-card-body-bg", "#ffffff")), Color = vars.GetValueOrDefault("--manage-card-body-color", vars.GetValueOrDefault("--form-card-body-color", "")), Font = { Size = vars.GetValueOrDefault("--manage-card-body-font-size", ""), Weight = vars.GetValueOrDefault("--manage-card-body-font-weight", ""), Family = vars.GetValueOrDefault("--manage-card-body-font-family", "") }, Spacing = { Padding = vars.GetValueOrDefault("--manage-card-body-padding", "1rem"), Margin = vars.GetValueOrDefault("--manage-card-body-margin", "") } },
					Nav = { Background = vars.GetValueOrDefault("--manage-nav-bg", vars.GetValueOrDefault("--form-card-body-bg", "#ffffff")), GroupLabelColor = vars.GetValueOrDefault("--manage-nav-group-label-color", ""), BorderColor = vars.GetValueOrDefault("--manage-nav-border-color", "transparent"), ButtonNormal = { Bg = vars.GetValueOrDefault("--manage-nav-btn-normal-bg", "transparent"), Color = vars.GetValueOrDefault("--manage-nav-btn-normal-color", ""), BorderColor = vars.GetValueOrDefault("--manage-nav-btn-normal-border-color", "transparent"), HoverBg = vars.GetValueOrDefault("--manage-nav-btn-normal-hover-bg", "transparent"), HoverColor = vars.GetValueOrDefault("--manage-nav-btn-normal-hover-color", ""), HoverBorderColor = vars.GetValueOrDefault("--manage-nav-btn-normal-hover-border-color", "transparent") }, ButtonSelected = { Bg = vars.GetValueOrDefault("--manage-nav-btn-selected-bg", vars.GetValueOrDefault("--form-btn-primary-bg", "")), Color = vars.GetValueOrDefault("--manage-nav-btn-selected-color", vars.GetValueOrDefault("--form-btn-primary-color", "")), BorderColor = vars.GetValueOrDefault("--manage-nav-btn-selected-border-color", vars.GetValueOrDefault("--form-btn-primary-border-color", "")), HoverBg = vars.GetValueOrDefault("--manage-nav-btn-selected-hover-bg", vars.GetValueOrDefault("--form-btn-primary-bg", "")), HoverColor = vars.GetValueOrDefault("--manage-nav-btn-selected-hover-color", vars.GetValueOrDefault("--form-btn-primary-color", "")), HoverBorderColor = vars.GetValueOrDefault("--manage-nav-btn-selected-hover-border-color", vars.GetValueOrDefault("--form-btn-primary-hover-border-color", "")) }, Button = { Border = { Radius = vars.GetValueOrDefault("--manage-nav-btn-border-radius", "0.25rem"), Width = vars.GetValueOrDefault("--manage-nav-btn-border-width", "1px") }, Font = { Size = vars.GetValueOrDefault("--manage-nav-btn-font-size", ""), Weight = vars.GetValueOrDefault("--manage-nav-btn-font-weight", ""), Family = vars.GetValueOrDefault("--manage-nav-btn-font-family", "") }, Spacing = { Padding = vars.GetValueOrDefault("--manage-nav-btn-padding", "0.25rem 0.75rem"), Margin = vars.GetValueOrDefault("--manage-nav-btn-margin", "0rem 0rem 0.25rem") }, Transition = { Duration = vars.GetValueOrDefault("--manage-nav-btn-transition-duration", ""), Delay = vars.GetValueOrDefault("--manage-nav-btn-transition-delay", ""), TimingFunction = vars.GetValueOrDefault("--manage-nav-btn-transition-timing", "") } } }
				}
			};
		}
		/// <summary>
		/// Gathers the distinct custom font families to import by passing eleven family settings to
		/// AddFont. These are the global default, button, input, link, validation and social-button
		/// fonts, the auth card header and body, and the manage card header, body and nav button.
		/// The set uses the default ordinal, case-sensitive comparer, so 'Roboto' and 'roboto' are
		/// kept as two entries and both imported.
		/// </summary>
		private HashSet<string> CollectFonts()
		{
			// A set rather than a list, so a family used by several settings is imported only
			// once. The insertion order below does not fix the @import order.
			var fonts = new HashSet<string>();
			AddFont(fonts, Global.Default.Font.Family);
			AddFont(fonts, Global.Button.Font.Family);
			AddFont(fonts, Global.Input.Font.Family);
			AddFont(fonts, Global.Link.Font.Family);
			AddFont(fonts, Global.Validation.Font.Family);
			AddFont(fonts, Global.SocialButton.Font.Family);
			AddFont(fonts, AuthFlow.CardHeader.Font.Family);
			AddFont(fonts, AuthFlow.CardBody.Font.Family);
			AddFont(fonts, Manage.CardHeader.Font.Family);
			AddFont(fonts, Manage.CardBody.Font.Family);
			AddFont(fonts, Manage.Nav.Button.Font.Family);
			return fonts;
		}
		/// <summary>
		/// Adds fontFamily unless it is null, empty, or exactly equal, case included, to the Family
		/// of some entry in ApplicationBase.DefaultFonts. Whitespace-only values pass the empty
		/// check and are added. Example: 'Lobster', if not among the defaults, is added once, and a
		/// second 'Lobster' leaves the set unchanged.
		/// </summary>
		private static void AddFont(HashSet<string> fonts, string? fontFamily)
		{
			if (string.IsNullOrEmpty(fontFamily)) return;
			// The comparison is on the whole string, so a value such as 'Arial, sans-serif' is not
			// matched by an entry whose Family is 'Arial', and it is added for import.
			if (ApplicationBase.DefaultFonts.Any(f => f.Family == fontFamily)) return;
			// HashSet.Add returns false and changes nothing for a family already present, so
			// repeated families need no separate check.
			fonts.Add(fontFamily);
		}
		/// <summary>
		/// Returns an empty map when css has no ':root {...}' block. Otherwise it takes the text
		/// between the first ':root {' and the next '}' and collects each '--name: value'
		/// declaration found there. Names and values are trimmed.
		/// </summary>
		private static Dictionary<string, string> ParseRootVariables(string css)
		{
			// OrdinalIgnoreCase lets '--FORM-DEFAULT-BG' satisfy the lookup for
			// '--form-default-bg'. Values keep their original case.
			var vars = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
			// Only the first :root block is used; later :root rules in the same text are ignored.
			var rootMatch = ParseRoot().Match(css);
			if (!rootMatch.Success) return vars;
			// Group 1 is the text inside the braces, without the braces themselves. Because the
			// lazy match stops at the first '}', this content never contains '}', so ParseVariable
			// in practice ends a declaration at ';', a newline or the end of this text.
			var rootContent = rootMatch.Groups[1].Value;
			var varMatches = ParseVariable().Matches(rootContent);
			foreach (var groups in varMatches.Select(m => m.Groups))
			{
				// Uses the indexer rather than Add, so a repeated name overwrites the earlier
				// value instead of throwing. Example: '--a: red; --a: blue;' leaves '--a' mapped
				// to 'blue'. An emitted '--x: ;' matches with a value of one space, which is
				// trimmed to an empty string, so the key exists and no default applies.
				vars[groups[1].Value.Trim()] = groups[2].Value.Trim();
			}
			return vars;
		}
		/// <summary>
		/// Group 1 is the name: '--' followed by word characters or hyphens. Group 2 is the raw
		/// value, at least one character, up to but excluding ';', '}' or a newline. The
		/// declaration must end with ';', '}' or the end of the text, and $ without Multiline also
		/// matches before a final newline. Example: '--x:;' does not match, so that name is absent
		/// and its default applies; ' --a: red ' at the end of a block gives '--a' = 'red'.
		/// </summary>
		[GeneratedRegex(@"(--[\w-]+)\s*:\s*([^;}\n]+)(?:[;}]|$)")]
		private static partial Regex ParseVariable();
		/// <summary>
		/// Matches ':root', optional whitespace and '{', then lazily captures everything up to the
		/// first '}'. [\s\S] already spans newlines, so Singleline does not change the result. A
		/// nested block or a '}' inside a value ends the capture early.
		/// </summary>
		[GeneratedRegex(@":root\s*\{([\s\S]*?)\}", RegexOptions.Singleline)]
		private static partial Regex ParseRoot();
	}
}
