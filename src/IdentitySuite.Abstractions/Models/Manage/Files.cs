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
public sealed class Files
{
    /// <summary>
    /// Family Regular
    /// </summary>
    [JsonPropertyName("regular")]
    public string Regular { get; set; }

    /// <summary>
    /// Family Italic
    /// </summary>
    [JsonPropertyName("italic")]
    public string Italic { get; set; }

    /// <summary>
    /// Family Property_100
    /// </summary>
    [JsonPropertyName("100")]
    public string Property_100 { get; set; }

    /// <summary>
    /// Family Property_200
    /// </summary>
    [JsonPropertyName("200")]
    public string Property_200 { get; set; }

    /// <summary>
    /// Family Property_300
    /// </summary>
    [JsonPropertyName("300")]
    public string Property_300 { get; set; }

    /// <summary>
    /// Family Property_500
    /// </summary>
    [JsonPropertyName("500")]
    public string Property_500 { get; set; }

    /// <summary>
    /// Family Property_600
    /// </summary>
    [JsonPropertyName("600")]
    public string Property_600 { get; set; }

    /// <summary>
    /// Family Property_700
    /// </summary>
    [JsonPropertyName("700")]
    public string Property_700 { get; set; }

    /// <summary>
    /// Family Property_800
    /// </summary>
    [JsonPropertyName("800")]
    public string Property_800 { get; set; }

    /// <summary>
    /// Family Property_900
    /// </summary>
    [JsonPropertyName("900")]
    public string Property_900 { get; set; }

    /// <summary>
    /// Family Property_100Italic
    /// </summary>
    [JsonPropertyName("100italic")]
    public string Property_100italic { get; set; }

    /// <summary>
    /// Family Property_200Italic
    /// </summary>
    [JsonPropertyName("200italic")]
    public string Property_200italic { get; set; }

    /// <summary>
    /// Family Property_300Italic
    /// </summary>
    [JsonPropertyName("300italic")]
    public string Property_300italic { get; set; }

    /// <summary>
    /// Family Property_500Italic
    /// </summary>
    [JsonPropertyName("500italic")]
    public string Property_500italic { get; set; }

    /// <summary>
    /// Family Property_600Italic
    /// </summary>
    [JsonPropertyName("600italic")]
    public string Property_600italic { get; set; }

    /// <summary>
    /// Family Property_700Italic
    /// </summary>
    [JsonPropertyName("700italic")]
    public string Property_700italic { get; set; }

    /// <summary>
    /// Family Property_800Italic
    /// </summary>
    [JsonPropertyName("800italic")]
    public string Property_800italic { get; set; }

    /// <summary>
    /// Family Property_900Italic
    /// </summary>
    [JsonPropertyName("900italic")]
    public string Property_900italic { get; set; }
}
