namespace IdentitySuite.Abstractions.Constants;

/// <summary>
/// Represents the themes supported by the application
/// </summary>
public static class ApplicationTheme
{
    #region Css

    /// <summary>
    /// Gets the theme cookie name
    /// </summary>
    public const string Name = "IdentitySuite.Theme";

    /// <summary>
    /// Gets the dark theme name
    /// </summary>
    public const string Dark = "Dark";

    /// <summary>
    /// Gets the light theme name
    /// </summary>
    public const string Light = "Light";

    #endregion
}
