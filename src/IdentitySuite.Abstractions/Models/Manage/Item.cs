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
public sealed class Item
{
    /// <summary>
    /// Family
    /// </summary>
    [JsonPropertyName("family")]
    public string Family { get; set; }

    /// <summary>
    /// Variants
    /// </summary>
    [JsonPropertyName("variants")]
    public List<string> Variants { get; set; }

    /// <summary>
    /// Subsets
    /// </summary>
    [JsonPropertyName("subsets")]
    public List<string> Subsets { get; set; }

    /// <summary>
    /// Version
    /// </summary>
    [JsonPropertyName("version")]
    public string Version { get; set; }

    /// <summary>
    /// Last modified
    /// </summary>
    [JsonPropertyName("lastModified")]
    public string LastModified { get; set; }

    /// <summary>
    /// Files list
    /// </summary>
    [JsonPropertyName("files")]
    public Files Files { get; set; }

    /// <summary>
    /// Category
    /// </summary>
    [JsonPropertyName("category")]
    public string Category { get; set; }

    /// <summary>
    /// Kind
    /// </summary>
    [JsonPropertyName("kind")]
    public string Kind { get; set; }

    /// <summary>
    /// Menu
    /// </summary>
    [JsonPropertyName("menu")]
    public string Menu { get; set; }

    /// <summary>
    /// Axes list
    /// </summary>
    [JsonPropertyName("axes")]
    public List<Axis> Axes { get; set; }
}
