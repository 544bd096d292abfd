namespace IdentitySuite.Abstractions.Constants;

/// <summary>
/// Represents the Tailwind CSS breakpoint sizes
/// </summary>
public static class BreakpointType
{
    /// <summary>
    /// Gets the 640px and up size
    /// </summary>
    public const string Small = "sm";

    /// <summary>
    /// Gets the 768px and up size
    /// </summary>
    public const string Medium = "md";

    /// <summary>
    /// Gets the 1024px and up size
    /// </summary>
    public const string Large = "lg";

    /// <summary>
    /// Gets the 1280px and up size
    /// </summary>
    public const string ExtraLarge = "xl";

    /// <summary>
    /// Gets the 1536px and up size
    /// </summary>
    public const string UltraLarge = "2xl";
}
