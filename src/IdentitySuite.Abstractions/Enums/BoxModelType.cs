namespace IdentitySuite.Abstractions.Enums;

/// <summary>
/// Tipos de medida do box model para o editor visual (EditorTab.razor → EditorField.razor).
/// </summary>
public enum BoxModelType
{
    Padding,
    Margin,
    BorderWidth,
    Width,
    Height,
    MinWidth,
    MaxWidth,
    Radius
}
