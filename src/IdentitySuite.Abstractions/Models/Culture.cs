/*
 * A culture's code and name must be set at creation. DisplayCulture adds a settable index and
 * selection flag.
 */
namespace IdentitySuite.Abstractions.Models;

public class Culture
{
    public required string Code { get; init; }
    public required string Name { get; init; }
}

public sealed class DisplayCulture : Culture
{
    public int Index { get; set; }
    public bool Selected { get; set; }
}
