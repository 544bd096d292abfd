namespace IdentitySuite.Abstractions.Models.Options;

/// <summary>
///<para> A supported culture with its index for the language switcher dropdown.</para>
/// <para>This Class Name should be in PascalCase to match the JSON files in the "Supported Cultures" directory for localization resources, e.g., "pt-BR.json".</para>
/// </summary>

public class SupportedCulture
{

    /// <summary>
    /// Culture name as it appears in the culture file name, e.g. "en-US", "pt-BR", "es-ES".
    /// </summary>
    public required string Culture { get; set; }

    /// <summary>
    /// Zero-based display order in the language switcher dropdown.
    /// </summary>
    public int Index { get; set; }
};
