using System.Text.Json.Serialization;

namespace IdentitySuite.Abstractions.Models.Manage;

/// <summary>
/// Transfer model that supports the TagBuilder class on RendererHelper and a sealed class
/// that represents the CSS webpack data presentation.
/// </summary>
/// <remarks>
/// Sample of applied values:
/// <code>
/// &lt;link href="'family' Webpack Font URL" rel="stylesheet"&gt;
/// </code>
/// </remarks>
public sealed class FontFamily
{      
    /// <summary>
    /// FontFamily.Family string to build the font URL for the document Style file.
    /// </summary>
    public string? Family { get; set; }

    /// <summary>
    /// FontFamily.Category Name
    /// </summary>
    public string? Category { get; set; }    
}
