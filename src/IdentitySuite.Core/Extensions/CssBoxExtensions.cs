using IdentitySuite.Abstractions.Models.Manage;
using System.Globalization;
using System.Text.RegularExpressions;

namespace IdentitySuite.Core.Extensions;

/// <summary>
/// Extension methods for converting CSS string values into structured <see cref="CssBoxModel"/>
/// and <see cref="CssBoxShadow"/> objects.
/// </summary>
public static partial class CssBoxExtensions
{
    private static readonly HashSet<string> CssKeywords = new()
    {
        "auto", "thin", "medium", "thick",
        "max-content", "min-content", "fit-content", "stretch",
        "none", "inherit", "initial", "unset", "revert", "revert-layer"
    };

    /// <summary>
    /// Converts a CSS box-shadow string to a <see cref="CssBoxShadow"/> object.
    /// </summary>
    /// <param name="value">The box-shadow string to convert (e.g. <c>0 22px 45px 2px rgba(0,0,0,0.2)</c>).</param>
    /// <returns>The parsed <see cref="CssBoxShadow"/>.</returns>
    /// <remarks>
    /// Supports the CSS box-shadow syntax: <c>[inset] &lt;x&gt; &lt;y&gt; [&lt;blur&gt; &lt;spread&gt;] [&lt;color&gt;]</c>.
    /// The unit of measure is detected from the string.
    /// </remarks>
    public static CssBoxShadow ToCssBoxShadow(this string value)
    {
        CssBoxShadow shadow = new();

        if (string.IsNullOrEmpty(value))
        {
            return shadow;
        }

        string? uom = null;

        if (value.Contains("rem", StringComparison.InvariantCultureIgnoreCase))
        {
            uom = "rem";
        }
        else if (value.Contains("px", StringComparison.InvariantCultureIgnoreCase))
        {
            uom = "px";
        }
        else if (value.Contains("em", StringComparison.InvariantCultureIgnoreCase))
        {
            uom = "em";
        }
        else if (value.Contains('%', StringComparison.InvariantCultureIgnoreCase))
        {
            uom = "%";
        }

        if (uom != null)
        {
            value = value.Replace(uom, "");
        }

        string[] args = value.Split(' ', StringSplitOptions.RemoveEmptyEntries);

        int i = 0;

        // Check inset first
        if (args.Length > 0 && args[i] == "inset")
        {
            shadow.Inset = true;
            i++;
        }

        if (i < args.Length && float.TryParse(args[i], NumberStyles.Float, CultureInfo.InvariantCulture, out float offsetX))
        {
            shadow.XOffset = offsetX;
            i++;
        }

        if (i < args.Length && float.TryParse(args[i], NumberStyles.Float, CultureInfo.InvariantCulture, out float offsetY))
        {
            shadow.YOffset = offsetY;
            i++;
        }

        if (i < args.Length && float.TryParse(args[i], NumberStyles.Float, CultureInfo.InvariantCulture, out float blur))
        {
            shadow.Blur = blur;
            i++;
        }

        if (i < args.Length && float.TryParse(args[i], NumberStyles.Float, CultureInfo.InvariantCulture, out float spread))
        {
            shadow.Spread = spread;
            i++;
        }

        if (i < args.Length)
        {
            var colorPart = string.Join(" ", args, i, args.Length - i);
            if (colorPart.StartsWith("rgb", StringComparison.InvariantCultureIgnoreCase))
            {
                shadow.Color = colorPart.ToHexColor();
            }
        }

        shadow.UnitOfMeasure = uom ?? "px";

        return shadow;
    }

    /// <summary>
    /// Converts a CSS box-model string to a <see cref="CssBoxModel"/> object.
    /// </summary>
    /// <param name="value">The box-model string to convert (e.g. <c>10px 20px</c>, <c>auto</c>, <c>10</c>).</param>
    /// <returns>The parsed <see cref="CssBoxModel"/>.</returns>
    /// <remarks>
    /// CSS keywords (e.g. <c>auto</c>, <c>thin</c>, <c>none</c>) are preserved as-is.
    /// Unitless values that are not keywords default to <c>px</c>.
    /// </remarks>
    public static CssBoxModel ToCssBoxModel(this string value)
    {
        CssBoxModel model = new();

        if (string.IsNullOrWhiteSpace(value))
        {
            return model;
        }

        var tokens = value.Split(' ', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries);

        var parsed = tokens.Select(ParseToken).ToArray();

        var uoms = parsed.Select(p => p.uom).Where(u => u != null).Distinct().ToList();
        model.UnitOfMeasure = uoms.Count >= 1 ? uoms[0]! : string.Empty;

        var values = parsed.Select(p => p.value).ToArray();

        var box = model.Box;

        switch (values.Length)
        {
            case 1:
                box.Top = box.Right = box.Bottom = box.Left = values[0];
                break;

            case 2:
                box.Top = box.Bottom = values[0];
                box.Right = box.Left = values[1];
                break;

            case 3:
                box.Top = values[0];
                box.Right = box.Left = values[1];
                box.Bottom = values[2];
                break;

            case 4:
                box.Top = values[0];
                box.Right = values[1];
                box.Bottom = values[2];
                box.Left = values[3];
                break;
        }

        model.Box = box;

        model.UnitOfMeasure ??= string.Empty;

        return model;
    }

    private static (string value, string? uom) ParseToken(string token)
    {
        token = token.Trim();

        if (CssKeywords.Contains(token))
        {
            return (token, null);
        }

        var match = ValidNumberRegEx().Match(token);
        if (match.Success)
        {
            string number = match.Groups[1].Value;
            string uom = match.Groups[2].Success ? match.Groups[2].Value : "px";
            return (number, uom);
        }

        return (token, null);
    }

    [GeneratedRegex(@"^(-?(?:\d+|\d*\.\d+))(px|em|rem|%)?$", RegexOptions.IgnoreCase, "it-IT")]
    private static partial Regex ValidNumberRegEx();
}
