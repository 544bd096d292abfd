/*
 * Keeps the regex pattern strings used to check names, email parts, phone numbers, URLs, password
 * character kinds, client ids and database identifiers. It also turns any such pattern into a
 * short list of allowed characters for user messages. That helper finds unescaped bracket classes
 * with a source-generated regex and collects their characters. It then sorts them into digit,
 * uppercase and lowercase spans plus the remaining symbols. It reuses the Digits constant to
 * expand "\d".
 */
using System.Linq;
using System.Text.RegularExpressions;

namespace IdentitySuite.Abstractions.Constants;

/// <summary>
/// Represents the regex to validate the users entry based on the standard OWASP rules
/// </summary>
public static partial class ValidationRegex
{
    /// <summary>
    /// Gets the name pattern regex
    /// </summary>
    public const string Name = "^(|[a-zA-Zà-úÀ-Ú' -]+)$";

    /// <summary>
    /// Gets the email local part pattern regex
    /// </summary>
    public const string EmailName = """^[a-zA-Z0-9\-._+]+""";

    /// <summary>
    /// Gets the email domain part pattern regex
    /// </summary>
    public const string EmailDomain = """@[a-zA-Z0-9-]+(?:\.[a-zA-Z0-9-]+)*$""";

    /// <summary>
    /// Gets the mobile pattern regex
    /// </summary>
    public const string Mobile = """^\+?[1-9]\d{0,2}([-\s]?\d){7,14}$""";

    /// <summary>
    /// Gets the url pattern regex
    /// </summary>
    public const string Url = """^(https?|ftps?):\/\/(?:[a-zA-Z0-9](?:[a-zA-Z0-9-]{0,61}[a-zA-Z0-9])?\.)+[a-zA-Z]{2,}(?::(?:0|[1-9]\d{0,3}|[1-5]\d{4}|6[0-4]\d{3}|65[0-4]\d{2}|655[0-2]\d|6553[0-5]))?(?:\/(?:[-a-zA-Z0-9@%_\+.~#?&=]+\/?)*)?$""";

    /// <summary>
    /// Gets the uppercase letters pattern regex
    /// </summary>
    public const string UppercaseLetters = """[A-Z]""";

    /// <summary>
    /// Gets the lowercase letters pattern regex
    /// </summary>
    public const string LowercaseLetters = """[a-z]""";

    /// <summary>
    /// Gets the digits pattern regex
    /// </summary>
    public const string Digits = """\d""";

    /// <summary>
    /// Gets the allowed special characters pattern regex
    /// </summary>
    public const string AllowedSpecialChars = """["!@$%^&*(){}:;<>,.?/+_=|'~\\-]""";

    /// <summary>
    /// Gets the denied special characters pattern regex
    /// </summary>
    public const string DeniedSpecialChars = """^[^£# “”]*$""";

    /// <summary>
    /// Gets the ClientId pattern regex
    /// </summary>
    /// <remarks>
    /// Cannot start or end with dot '.' or dash '-'
    /// Cannot have consecutive dots or dashes (e.g. "my..client" or "my--client" are invalid)
    /// </remarks>
    public const string ClientIdAllowedChars = @"^(?![._-])(?!.*[._-]{2})[A-Za-z0-9._-]+(?<![._-])$";

    /// <summary>
    /// Gets the scripting pattern regex
    /// </summary>
    public const string DatabaseIdentifier = @"^[A-Za-z0-9_]+$";

    #region Methods

    /// <summary>
    /// Converts a .NET regex pattern into a human-readable character range string.
    /// </summary>
    /// <remarks>
    /// This is meant to convert a regex pattern to a string you could insert into a validation/help message to the user.
    /// </remarks>
    /// <param name="regexPattern">A canonical .NET regex string (usually comes from [GeneratedRegex], and specifically in the form <c>[r1][r2]...[rn]</c>. No <c>|</c> (OR) or <c>(</c> stuff.</param>
    /// <returns>A single string consisting of a sequence of character ranges.</returns>
    /// <remarks>
    /// <para>The purpose of this method is to be used along side <see cref="ValidationRegex"/>, so users have an error message about what is wrong with input they provided.</para>
    /// <para>The algo doesn't even attempt to parse full .NET regex syntax. Instead, it just focuses on things like:</para>
    /// <list type="bullet">
    /// <item>Plain characters ("m", "a", "@", "e", "i", "l", "."). IE not regex syntax.</item>
    /// <item>Single character classes ("[A-Z]" "[a-z]" and "\d").</item>
    /// <item>A very limited set of regex modifiers (Specifically only the escape "\" character).</item>
    /// </list>
    /// </remarks>
    public static string? GetHumanReadableAllowedChars(string? regexPattern)
    {
        // A null pattern gives null rather than an empty description.
        if (regexPattern is null)
        {
            return null;
        }

        // The lazy match stops at the first closing bracket not preceded by a backslash. In
        // ClientIdAllowedChars it finds "[._-]" twice, then "[A-Za-z0-9._-]", then "[._-]" again.
        var classMatches = CharacterClass().Matches(regexPattern);

        // Patterns without any bracket class, such as Digits, give null.
        if (classMatches.Count == 0)
        {
            return null;
        }

        // A set, so characters repeated across classes, like the dot in every ClientId class, are
        // counted once.
        var chars = new HashSet<char>();

        // Inside each class, "\w" and "\d" are first widened to explicit ranges so their
        // characters get collected.
        foreach (Match match in classMatches)
        {
            // Extract the content inside the brackets, e.g., "A-Za-z0-9\-._"
            var content = match.Groups[1].Value;

            // Translate regex shorthands inside the class to explicit ranges
            content = content.Replace(@"\w", "a-zA-Z0-9_", StringComparison.Ordinal)
                             .Replace(Digits, "0-9", StringComparison.Ordinal);

            // The escape flag is reset for each class, so a trailing backslash in one class cannot
            // affect the next.
            var inEscape = false;
            for (var i = 0; i < content.Length; i++)
            {
                var c = content[i];

                if (inEscape)
                {
                    // An escaped character is kept literally, so "\-" adds a hyphen and "\\" adds
                    // a backslash.
                    chars.Add(c); // Escaped characters are literal
                    inEscape = false;
                    continue;
                }

                if (c == '\\')
                {
                    // The backslash itself is never added. Only the character after it counts.
                    inEscape = true;
                    continue;
                }

                if (c == ']')
                {
                    // A closing bracket left in the captured text is never reported as an allowed
                    // character.
                    continue;
                }

                // A hyphen between two characters marks a range and is not itself allowed, so "A-Z"
                // contributes 'A' and 'Z'. A hyphen first or last in the class is literal.
                if (c == '-' && i > 0 && i < content.Length - 1)
                {
                    continue;
                }

                chars.Add(c);
            }
        }

        // Only the smallest and largest member of each group are used below, so "[ace]" would be
        // reported as "a-e".
        var digits = chars.Where(char.IsDigit).OrderBy(c => c).ToArray();
        var upper = chars.Where(char.IsUpper).OrderBy(c => c).ToArray();
        var lower = chars.Where(char.IsLower).OrderBy(c => c).ToArray();
        // Everything else, such as punctuation and the hyphen, is listed one by one in ordinal
        // order: '-' (0x2D) before '.' (0x2E) before '_' (0x5F).
        var others = chars.Where(c => !char.IsDigit(c) && !char.IsUpper(c) && !char.IsLower(c)).OrderBy(c => c).Select(c => c.ToString());

        var ranges = new List<string>();
        if (digits.Length > 0)
        {
            // For ClientIdAllowedChars, digits '0' and '9' give "0-9".
            ranges.Add($"{digits[0]}-{digits[^1]}");
        }

        if (upper.Length > 0)
        {
            ranges.Add($"{upper[0]}-{upper[^1]}");
        }

        if (lower.Length > 0)
        {
            ranges.Add($"{lower[0]}-{lower[^1]}");
        }

        // Spans come first in the order digits, uppercase, lowercase, then single symbols, all
        // joined by spaces. ClientIdAllowedChars gives "0-9 A-Z a-z - . _".
        return string.Join(" ", ranges.Concat(others));
    }

    /// <summary>
    /// Lookbehinds skip brackets preceded by a backslash, so "\[" and "\]" do not open or close a
    /// class.
    /// </summary>
    [GeneratedRegex(@"(?<!\\)\[(.*?)(?<!\\)\]")]
    private static partial Regex CharacterClass();

    #endregion
}
