/*
 * Transition duration, delay and timing function as strings, empty by default.
 */
namespace IdentitySuite.Abstractions.Models.Manage.ThemeBuilder.ModelBase;

public sealed class CssTransition
{
    public string Duration { get; set; } = "";
    public string Delay { get; set; } = "";
    public string TimingFunction { get; set; } = "";
}
