/*
 * Border color, radius and width as strings, all empty by default.
 */
namespace IdentitySuite.Abstractions.Models.Manage.ThemeBuilder.ModelBase;

public sealed class CssBorder
{
    public string Color { get; set; } = "";
    public string Radius { get; set; } = "";
    public string Width { get; set; } = "";
}
