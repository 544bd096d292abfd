namespace IdentitySuite.Abstractions.Models.Manage;

public sealed class CssBoxModel
{
    /// <summary>
    /// Gets or sets the valid Box based on 
    /// <see href="https://developer.mozilla.org/en-US/docs/Web/CSS/all-properties#box_properties">all-properties</see>
    /// CSS document.
    /// </summary>
    public BoxModel<string> Box { get; set; }
    /// <summary>
    /// Gets or sets a 3-character unit of measure to be applied for px, em and rem metrics.
    /// </summary>
    public string? UnitOfMeasure { get; set; } = "px";
}
