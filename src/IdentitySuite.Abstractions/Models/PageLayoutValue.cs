/*
 * Holds a breakpoint name and an optional parameterless callback. Setting Breakpoint does not
 * invoke it.
 */
namespace IdentitySuite.Abstractions.Models;

public sealed class PageLayoutValue
{
    public string? Breakpoint { get; set; }
    public Action? BreakpointChanged { get; set; }
}
