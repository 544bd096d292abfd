using System.Collections.Immutable;

using IdentitySuite.Abstractions.Models.Manage;

namespace IdentitySuite.Abstractions.Constants;

/// <summary>
/// Represents an application base
/// </summary>
public static class ApplicationBase
{
    #region Files & Folders

    /// <summary>
    /// Gets the default folder name of the application
    /// </summary>
    public const string DefaultFolder = "IdentitySuite";

    /// <summary>
    /// Gets the default folder within root where the resources are located
    /// </summary>
    public const string ResourcesFolder = "resources";

    /// <summary>
    /// Gets the default folder within root where the clients resources are located
    /// </summary>
    public const string ClientsFolder = "clients";

    /// <summary>
    /// Gets the default folder within root where the consents are located
    /// </summary>
    public const string ConsentFolder = "consent";

    /// <summary>
    /// Gets the default builder UI capture folder
    /// </summary>
    public const string BuilderFolder = "builder";

    /// <summary>
    /// Gets the default image folder
    /// </summary>
    public const string ImageFolder = "img";

    /// <summary>
    /// Gets the default Css folder
    /// </summary>
    public const string CssFolder = "css";

    /// <summary>
    /// Gets the customized css file name
    /// </summary>
    public const string DefaultCssFile = "default.min.css";

    /// <summary>
    /// Gets the customized consent file name
    /// </summary>
    public const string DefaultConsentFile = "default.consent";

    /// <summary>
    /// Gets the customized theme css file name
    /// </summary>
    public const string ThemeCssFile = "theme.css";

    /// <summary>
    /// Gets the customized variables css file name
    /// </summary>
    public const string VariablesCssFile = "variables.css";

    #endregion 

    #region Default Client Entries


    /// <summary>
    /// Gets the default name identity server
    /// </summary>
    /// <remarks>
    /// Tt should same as defined in the <b>.csproj</b> file
    /// </remarks>
    public const string DefaultName = "IdentitySuite";

    /// <summary>
    /// Gets the default client image path 
    /// </summary>
    public const string DefaultClientImgPath = "resources/clients/img";

    /// <summary>
    /// Gets the logo name of identity server in PNG format
    /// </summary>
    public const string DefaultLogoFileNamePng = "IdentitySuite.png";

    /// <summary>
    /// Gets the logo name of identity server in SVG format
    /// </summary>
    public const string DefaultLogoFileNameSvg = "IdentitySuite.svg";

    /// <summary>
    /// Gets the default logo used by the identity server in white color
    /// </summary>
    public const string DefaultLogoWhite = "/_content/IdentitySuite/img/IdentitySuite-white.svg";

    /// <summary>
    /// Gets the default logo used by the identity server
    /// </summary>
    public const string DefaultLogo = "/_content/IdentitySuite/img/IdentitySuite.svg";

    #endregion 

    #region Encryption

    /// <summary>
    /// Gets the prefix for ciphered values
    /// </summary>
    public const string CipherPrefix = ":==:";

    #endregion

    #region Manage

    /// <summary>
    /// Gets the serif font category
    /// </summary>
    private const string Serif = "serif";

    /// <summary>
    /// Gets the sans-serif font category
    /// </summary>
    private const string SansSerif = "sans-serif";

    /// <summary>
    /// Gets the monospace font category
    /// </summary>
    private const string Monospace = "monospace";

    /// <summary>
    /// Gets the default fonts for email editor
    /// </summary>
    public static readonly ImmutableArray<FontFamily> DefaultFonts = [
        // Sans-Serif fonts
        new() { Family = "Arial", Category = SansSerif },
        new() { Family = "Verdana", Category = SansSerif },
        new() { Family = "Tahoma", Category = SansSerif },
        new() { Family = "Helvetica", Category = SansSerif },
        new() { Family = "Segoe UI", Category = SansSerif },
        // Serif fonts
        new() { Family = "Times New Roman", Category = Serif },
        new() { Family = "Garamond", Category = Serif },
        new() { Family = "Georgia", Category = Serif },
        new() { Family = "Palatino", Category = Serif },
        new() { Family = "Cambria", Category = Serif },
        // Monospace fonts
        new() { Family = "Courier New", Category = Monospace },
        new() { Family = "Lucida Console", Category = Monospace },
        new() { Family = "Consolas", Category = Monospace }
    ];

    #endregion
}
