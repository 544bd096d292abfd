/*
 * Background modes a picker offers: color, gradient or image.
 */
namespace IdentitySuite.Abstractions.Enums;

public enum BackgroundPickerMode
{
    Color,
    Gradient,
    Image
}
