namespace IdentitySuite.Abstractions.Constants;

/// <summary>
/// Represents the browser media queries
/// </summary>
public static class MediaqueryType
{
    /// <summary>
    /// Gets the 640px and down size
    /// </summary>
    /// <remarks>
    /// max-width: &lt;size&gt; means that the width of the element is &lt;= &lt;size&gt;
    /// </remarks>
    public const string Small = "(max-width: 640px)";

    /// <summary>
    /// Gets the 640px and up size
    /// </summary>
    /// <remarks>
    /// min-width: &lt;size&gt; means that the width of the element is &gt;= &lt;size&gt;
    /// </remarks>
    public const string Medium = "(min-width: 640px)";

    /// <summary>
    /// Gets the 768px and up size
    /// </summary>
    /// <remarks>
    /// min-width: &lt;size&gt; means that the width of the element is &gt;= &lt;size&gt;
    /// </remarks>
    public const string Large = "(min-width: 768px)";

    /// <summary>
    /// Gets the 1024px and up size
    /// </summary>
    /// <remarks>
    /// min-width: &lt;size&gt; means that the width of the element is &gt;= &lt;size&gt;
    /// </remarks>
    public const string ExtraLarge = "(min-width: 1024px)";

    /// <summary>
    /// Gets the 1280px and up size
    /// </summary>
    /// <remarks>
    /// min-width: &lt;size&gt; means that the width of the element is &gt;= &lt;size&gt;
    /// </remarks>
    public const string UltraLarge = "(min-width: 1280px)";
}
