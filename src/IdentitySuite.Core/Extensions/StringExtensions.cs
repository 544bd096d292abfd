/*
 * Text helpers for client theme styling: they compact or tidy CSS text, convert between hex and
 * rgb/rgba colour strings, blend a colour toward another, detect gradients, wrap consent markup
 * and shift CSS sizes. The colour methods accept '#' hex or functional rgb forms, and the
 * converting ones mostly throw ArgumentException on text they cannot read. Both regexes are source
 * generated.
 */
using System.Text.RegularExpressions;
using System.Buffers;
using System.Drawing;
using System.Globalization;
using System.Runtime.CompilerServices;
using System.Text;

namespace IdentitySuite.Core.Extensions;

public static partial class StringExtensions
{
    /// <summary>
    /// Whitespace-only text is treated like empty and also becomes null.
    /// </summary>
    public static string? EmptyToNull(this string? value) => string.IsNullOrWhiteSpace(value) ? null : value;

    /// <summary>
    /// Plain text replacement, not parsing: "a: b; c: d" becomes "a:b;c:d". An opening brace is
    /// only tightened when it has a space on both sides, and only the host's Environment.NewLine
    /// sequence is removed, so on Windows a lone "\n" stays.
    /// </summary>
    public static string CssMinify(this string value)
    {
        var stringBuilder = new StringBuilder(value);
        stringBuilder.Replace("; ", ";")
            .Replace(": ", ":")
            .Replace(" { ", "{")
            .Replace(" }", "}")
            .Replace(Environment.NewLine, string.Empty);
        return stringBuilder.ToString();
    }

    /// <summary>
    /// Starts a new line after each ';', '{' and '}', and indents the next text with one tab after
    /// ';' or '{' unless an '@' rule follows. For example, "a{b:c;}" gives "a{", then a tab and "b: c;",
    /// then "}", each on its own line with a trailing newline.
    /// </summary>
    public static string CssPrettify(this string value)
    {
        if (string.IsNullOrEmpty(value))
            return value;

        var stringBuilder = new StringBuilder();
        var isInsideBlock = false;
        for (var i = 0; i < value.Length; i++)
        {
            var currentChar = value[i];
            switch (currentChar)
            {
                case ';':
                case '{':
                    stringBuilder.Append(currentChar).AppendLine();
                    if (i + 1 < value.Length && value[i + 1] != '@')
                    {
                        isInsideBlock = true;
                    }
                    break;
                case '}':
                    stringBuilder.Append(currentChar).AppendLine();
                    isInsideBlock = false;
                    break;
                case ':':
                    stringBuilder.Append(currentChar);
                    // A colon before the next '{' belongs to a selector ("a:hover{") and gets no space.
                    var end = value.IndexOfAny(['{', ';', '}'], i);
                    if (i + 1 < value.Length && !":/- ".Contains(value[i + 1]) && (end < 0 || value[end] != '{'))
                        stringBuilder.Append(' ');
                    break;
                default:
                    if (isInsideBlock)
                    {
                        stringBuilder.Append('\t');
                        isInsideBlock = false;
                    }

                    stringBuilder.Append(currentChar);
                    break;
            }
        }
        return stringBuilder.ToString();
    }

    /// <summary>
    /// Accepts only "#RRGGBB" or "#RRGGBBAA", so the length check guarantees three or four parts.
    /// The alpha byte becomes a fraction rounded to two places: "#FF000080" gives 128/255 = 0.502,
    /// so "rgba(255, 0, 0, 0.5)". Non-hex digits make Convert.ToInt32 throw FormatException.
    /// </summary>
    public static string ToRgbaColor(this string hexColor)
    {
        if (string.IsNullOrEmpty(hexColor) || hexColor[0] != '#' || (hexColor.Length != 7 && hexColor.Length != 9))
        {
            throw new ArgumentException("Invalid hex color format.");
        }

        hexColor = hexColor[1..]; // Remove leading '#'
        var parts = hexColor.SplitInParts(2).Select(part => Convert.ToInt32(part, 16)).ToArray();
        if (parts.Length == 3)
        {
            return $"rgba({parts[0]}, {parts[1]}, {parts[2]}, 1)";
        }

        if (parts.Length == 4)
        {
            return
                $"rgba({parts[0]}, {parts[1]}, {parts[2]}, {Math.Round(parts[3] / 255.0, 2).ToString(CultureInfo.InvariantCulture)})";
        }

        throw new ArgumentException("Hex color must have 3 or 4 components.");
    }

    /// <summary>
    /// Appends the alpha text verbatim: "rgb(1, 2, 3)" with alpha "0.4" becomes "rgba(1, 2, 3,
    /// 0.4)". Input that already starts with "rgba(" does not match the prefix and throws as
    /// unsupported.
    /// </summary>
    public static string ToRgbaColor(this string color, string alpha)
    {
        if (string.IsNullOrEmpty(color))
        {
            throw new ArgumentException("Invalid color format.");
        }
        
        if (color.StartsWith("rgb(", StringComparison.OrdinalIgnoreCase))
        {
            // Already in RGB or RGBA format
            var rgba = color.Replace("rgb(", "rgba(", StringComparison.OrdinalIgnoreCase);
            return rgba.Insert(rgba.LastIndexOf(')'), $", {alpha}");
        }

        if (color.StartsWith('#'))
        {
            
            var colorHex = color.TrimStart('#');
            // Three digits are doubled ("#abc" becomes "aabbcc"), and an eight-digit value loses
            // its own alpha, which the alpha argument replaces.
            if (colorHex.Length == 3)
            {
                colorHex = $"{colorHex[0]}{colorHex[0]}{colorHex[1]}{colorHex[1]}{colorHex[2]}{colorHex[2]}";
            }

            if (colorHex.Length == 8)
            {
                colorHex = colorHex[..6];
            }

            if (colorHex.Length != 6)
            {
                throw new ArgumentException($"Invalid hex color format: {color}");
            }

            var r = Convert.ToInt32(colorHex.Substring(0, 2), 16);
            var g = Convert.ToInt32(colorHex.Substring(2, 2), 16);
            var b = Convert.ToInt32(colorHex.Substring(4, 2), 16);
            return $"rgba({r}, {g}, {b}, {alpha})";
        }

        throw new ArgumentException($"Unsupported color format: {color}");
    }

    /// <summary>
    /// Converts a string in RGB format to hexadecimal format.
    /// Supports both 3-component (RGB) and 4-component (RGBA) color strings.
    /// </summary>
    /// <param name="rgbColor">The color string to convert.</param>
    /// <returns>The hexadecimal representation of the color.</returns>
    /// <exception cref="ArgumentException">Thrown when the input format is invalid.</exception>
    public static string ToHexColor(this string rgbColor)
    {
        // Empty input returns an empty string rather than throwing.
        if (string.IsNullOrEmpty(rgbColor))
            return string.Empty;

        // Preserve/normalize existing hex color representations without requiring "rgb(...)"
        if (rgbColor.TryNormalizeHexColor(out _))
        {
            // Hex input is returned uppercased with a leading '#' but is not expanded: "abc" gives
            // "#ABC" and "#ff000080" gives "#FF000080".
            return rgbColor[0] == '#' ? rgbColor.ToUpperInvariant() : "#" + rgbColor.ToUpperInvariant();
        }

        var startIndex = rgbColor.IndexOf('(');
        var endIndex = rgbColor.IndexOf(')');

        if (startIndex == -1 || endIndex == -1 || startIndex >= endIndex)
        {
            throw new ArgumentException("Invalid RGB color format.");
        }

        // Only the text between the first '(' and the first ')' is read, and numbers are parsed
        // with the invariant culture. The int cast truncates and alpha is scaled by 255:
        // "rgba(255, 0, 0, 0.5)" gives 127.5, truncated to 127, so "#FF00007F".
        var colorString = rgbColor.AsSpan(startIndex + 1, endIndex - startIndex - 1);
        var parts = colorString.ToString().Split(',', StringSplitOptions.TrimEntries)
            .Select(
                s =>
                {
                    if (!float.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out var value))
                        throw new ArgumentException("Invalid color value.");
                    return value;
                })
            .ToArray();

        if (parts.Length == 3)
        {
            return $"#{(int)parts[0]:X2}{(int)parts[1]:X2}{(int)parts[2]:X2}";
        }

        if (parts.Length == 4)
        {
            return $"#{(int)parts[0]:X2}{(int)parts[1]:X2}{(int)parts[2]:X2}{(int)(parts[3] * 255):X2}";
        }

        throw new ArgumentException("RGB color must have 3 or 4 components.");
    }

    /// <summary>
    /// Attempts to normalize a hex color string to its full format (#RRGGBB or #RRGGBBAA).
    /// Supports short forms #RGB and #RGBA.
    /// </summary>
    public static bool TryNormalizeHexColor(this string value, out string? normalized)
    {
        // The normalized value has no '#' and keeps the input's letter case; on false it stays
        // null.
        normalized = null;
        if (string.IsNullOrWhiteSpace(value))
            return false;

        ReadOnlySpan<char> span = value.AsSpan();
        if (span[0] == '#')
            span = span.Slice(1);

        var length = span.Length;
        if (length != 3 && length != 4 && length != 6 && length != 8)
            return false;

        // Validate all hex
        foreach (var ch in span)
        {
            var isHex = (ch is >= '0' and <= '9') || (ch is >= 'A' and <= 'F') || (ch is >= 'a' and <= 'f');
            if (!isHex)
                return false;
        }

        switch (span.Length)
        {
            case 3:
                // string.Create writes each digit twice straight into the new string, passing the
                // span as state so the static lambda captures nothing: "f0c" becomes "ff00cc".
                normalized = string.Create(6, span, static (dst, src) =>
                {
                    dst[0] = src[0]; dst[1] = src[0];
                    dst[2] = src[1]; dst[3] = src[1];
                    dst[4] = src[2]; dst[5] = src[2];
                });
                return true;
            case 4:
                normalized = string.Create(8, span, static (dst, src) =>
                {
                    dst[0] = src[0]; dst[1] = src[0];
                    dst[2] = src[1]; dst[3] = src[1];
                    dst[4] = src[2]; dst[5] = src[2];
                    dst[6] = src[3]; dst[7] = src[3];
                });
                return true;
            case 6:
                normalized = span.ToString();
                return true;
            case 8:
                normalized = span.ToString();
                return true;
            default:
                return false;
        }
    }

    /// <summary>
    /// The trimmed value must be a whole linear or radial gradient call, optionally repeating,
    /// ending at ')'.
    /// </summary>
    public static bool IsGradientColor(this string value) => !string.IsNullOrWhiteSpace(value) && GradientColor().IsMatch(value.Trim());

    /// <summary>
    /// Parses the colour into three channels, moves each toward the target by amount, truncates it
    /// to a byte and returns lowercase "#rrggbb"; any alpha is dropped. For example, "#000000" toward
    /// white at 0.5 gives 127.5 per channel, so "#7f7f7f". Amount 0 keeps the input and 1 gives the
    /// target.
    /// </summary>
    public static string Lerp(this string value, Color color, float amount)
    {
        if (string.IsNullOrEmpty(value))
            throw new ArgumentException("Input string cannot be null or empty.", nameof(value));

        float red;
        float green;
        float blue;

        if (value.StartsWith('#'))
        {
            // Handle hex color format
            var colorHex = value.TrimStart('#');
            if (colorHex.Length == 3)
            {
                colorHex = $"{colorHex[0]}{colorHex[0]}{colorHex[1]}{colorHex[1]}{colorHex[2]}{colorHex[2]}";
            }

            if (colorHex.Length == 8)
            {
                colorHex = colorHex[..6];
            }

            if (colorHex.Length != 6)
            {
                throw new ArgumentException($"Invalid hex color format: {value}");
            }
            red = Convert.ToInt32(colorHex.Substring(0, 2), 16);
            green = Convert.ToInt32(colorHex.Substring(2, 2), 16);
            blue = Convert.ToInt32(colorHex.Substring(4, 2), 16);
        }
        else if (value.StartsWith("rgb(", StringComparison.OrdinalIgnoreCase))
        {
            // Handle "rgb(r, g, b)" format
            var startIndex = value.IndexOf('(');
            var endIndex = value.IndexOf(')');

            if (startIndex == -1 || endIndex == -1 || startIndex >= endIndex)
            {
                throw new ArgumentException("Invalid RGB color format.");
            }

            var colorString = value.AsSpan(startIndex + 1, endIndex - startIndex - 1);
            var parts = colorString.ToString().Split(',')
                .Select(s =>
                {
                    // These numbers are parsed with the current culture, not the invariant one
                    // that ToHexColor uses.
                    if (!float.TryParse(s.Trim(), out var parsedValue))
                        throw new ArgumentException("Invalid color value.");
                    return parsedValue;
                })
                .ToArray();

            if (parts.Length != 3)
            {
                throw new ArgumentException("RGB color must have 3 components.");
            }
            red = parts[0];
            green = parts[1];
            blue = parts[2];
        }
        else
        {
            throw new ArgumentException($"Unsupported color format: {value}");
        }
        
        var r = (byte)Lerp(red, color.R, amount);
        var g = (byte)Lerp(green, color.G, amount);
        var b = (byte)Lerp(blue, color.B, amount);
        
        return $"#{r:x2}{g:x2}{b:x2}";
    }

    /// <summary>
    /// Linear interpolation; an amount outside 0 to 1 moves past either end.
    /// </summary>
    private static float Lerp(this float start, float end, float amount)
    {
        return start + (end - start) * amount;
    }

    /// <summary>
    /// Validation sits outside the iterator so a null, empty or non-positive argument throws at the
    /// call, not at first enumeration. The last part may be shorter: "abcde" in twos gives "ab",
    /// "cd", "e".
    /// </summary>
    public static IEnumerable<string> SplitInParts(this string? value, int partLength)
    {
        ValidateSplitInPartsParameters(value, partLength);
        return SplitInPartsIterator(value!, partLength);
    }

    private static void ValidateSplitInPartsParameters(string? value, int partLength)
    {
        if (string.IsNullOrEmpty(value))
            throw new ArgumentException("Input string cannot be null or empty.", nameof(value));

        if (partLength <= 0)
            throw new ArgumentException("Part length must be greater than zero.", nameof(partLength));
    }

    private static IEnumerable<string> SplitInPartsIterator(string value, int partLength)
    {
        for (var i = 0; i < value.Length; i += partLength)
        {
            yield return value.Substring(i, Math.Min(partLength, value.Length - i));
        }
    }

    public static string ToConsentFile(this string value)
    {
        if (string.IsNullOrWhiteSpace(value))
            return string.Empty;
        
        var stringBuilder = new StringBuilder();
        // Text that already contains the exact wrapper opening tag is returned unchanged, so
        // repeated calls do not nest wrappers.
        if (value.Contains("<div style=\"overflow: hidden;\">"))
        {
            return value;
        }

        stringBuilder.AppendLine("<div style=\"overflow: hidden;\">");
        stringBuilder.AppendLine(value);
        stringBuilder.AppendLine("</div>");
        return stringBuilder.ToString();
    }

    /// <summary>
    /// Parses a CSS size string (e.g. "10px", "0.5em", " 1.25rem") and returns a formatted CSS size string
    /// where the numeric value is increased by the provided offset. The unit is preserved as-is.
    /// </summary>
    public static string AddOffset(this string cssSize, double offset)
    {
        if (string.IsNullOrWhiteSpace(cssSize))
            throw new ArgumentException("Value is null, empty, or consists only of whitespace", nameof(cssSize));

        var match = ExtractNumber().Match(cssSize);
        if (!match.Success)
            throw new FormatException("Value does not match the expected format: " + cssSize);

        var numberString = match.Groups["value"].Value;
        var unit = match.Groups["unit"].Value;

        // The unit keeps its original case. "10px" + 2 gives "12px" and "0.5em" + 0.25 gives
        // "0.75em"; any unit other than px, em or rem has already failed the match with
        // FormatException.
        var numericValue = double.Parse(numberString, CultureInfo.InvariantCulture);
        var newValue = numericValue + offset;
        var rounded = Math.Round(newValue);
        // The 1e-9 tolerance treats a result like 11.9999999999 as whole, so floating error does
        // not print a long fraction; other values use the shortest round-trip "G" form.
        if (Math.Abs(newValue - rounded) < 1e-9)
        {
            return $"{(long)rounded}{unit}";
        }

        return newValue.ToString("G", CultureInfo.InvariantCulture) + unit;
    }

    /// <summary>
    /// The number may be negative and may start or end with a point (".5", "1."), but plus signs
    /// and exponents do not match.
    /// </summary>
    [GeneratedRegex(@"^\s*(?<value>-?(?:\d+\.?\d*|\.\d+))\s*(?<unit>px|em|rem)\s*$", RegexOptions.IgnoreCase | RegexOptions.Compiled)]
    private static partial Regex ExtractNumber();
    
    [GeneratedRegex(@"^(repeating-)?(linear|radial)-gradient\(\s*.+\)$", RegexOptions.IgnoreCase | RegexOptions.Compiled)]
    private static partial Regex GradientColor();
}
