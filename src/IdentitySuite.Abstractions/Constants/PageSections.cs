namespace IdentitySuite.Abstractions.Constants;

/// <summary>
/// Represents the page sections used in the login, logout screens.
/// Styling of the given section can be done in appropriate csshtml files.
/// </summary>
public static class PageSections
{
    /// <summary>
    /// Sections to customize UI by client
    /// </summary>
    public static readonly object HeaderSection = new();

    /// <summary>
    /// Sections to customize UI by client
    /// </summary>
    public static readonly object ContentSection = new();

    /// <summary>
    /// Sections to customize UI by client
    /// </summary>
    public static readonly object FooterSection = new();

    /// <summary>
    /// Sections to customize Email by client.
    /// For UI, use <see cref="HeaderSection"/> 
    /// </summary>
    public static readonly object EmailPreHeaderText = new();

    /// <summary>
    /// Sections to customize Email by client.
    /// For UI, use <see cref="ContentSection"/> 
    /// </summary>
    public static readonly object EmailHeaderText = new();

    /// <summary>
    /// Sections to customize Email by client.
    /// For UI, use <see cref="FooterSection"/> 
    /// </summary>
    public static readonly object EmailFooterText = new();
}
