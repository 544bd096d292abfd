namespace IdentitySuite.Abstractions.Models.Manage;
/// <summary>
/// Model that represents the default CSS Box-Shadow effect value to applied to literal string.
/// </summary>
/// <remarks>
/// Sample of applied default values when visible:
/// <code>
/// box-shadow: 4px 4px color;
/// </code>
/// </remarks>
public sealed class CssBoxShadow
{
    public bool Inset { get; set; }
    public float XOffset { get; set; }
    public float YOffset { get; set; }
    public float? Blur { get; set; } = default;
    public float? Spread { get; set; } = default;
    public string? Color { get; set; } = "#00000000";
    public string? UnitOfMeasure { get; set; } = "px";
}
