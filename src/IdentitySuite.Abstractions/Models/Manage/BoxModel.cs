using System.Text.RegularExpressions;

namespace IdentitySuite.Abstractions.Models.Manage;
/// <summary>
/// Model that represents a CSS Box with two element values independent if they are Numeric or not Numeric.
/// </summary>
/// <typeparam name="T">Type of the CSS Box element</typeparam>
public partial struct BoxModel<T> : IEquatable<BoxModel<T>>
    where T : IEquatable<T>
{
    private static readonly EqualityComparer<T> Comparer
        = EqualityComparer<T>.Default;

    /// <summary>
    /// Gets or sets the value associated with Top element.
    /// </summary>
    public T Top { readonly get; set; }

    /// <summary>
    /// Gets or sets the value associated with Left element.
    /// </summary>
    public T Left { readonly get; set; }

    /// <summary>
    /// Gets or sets the value associated with Right element.
    /// </summary>
    public T Right { readonly get; set; }

    /// <summary>
    /// Gets or sets the value associated with Bottom element.
    /// </summary>
    public T Bottom { readonly get; set; }

    public BoxModel(T top, T left, T right, T bottom)
    {
        Top = top;
        Left = left;
        Right = right;
        Bottom = bottom;
    }
    /// <summary>
    /// Determines whether all values of the BoxModel are the same.
    /// </summary>
    /// <returns>true if all values are the same; otherwise, false.</returns>
    public readonly bool AllSame()
       => Comparer.Equals(Top, Left) && Comparer.Equals(Top, Right) && Comparer.Equals(Top, Bottom);

    /// <summary>
    /// Determines whether all values of the BoxModel are numeric.
    /// </summary>
    /// <returns>true if all values are numeric; otherwise, false.</returns>
    public readonly bool AllNumeric()
        => IsNumeric(Top) && IsNumeric(Left) && IsNumeric(Right) && IsNumeric(Bottom);

    /// <summary>
    /// Determines whether any values of the BoxModel is numeric.
    /// </summary>
    /// <returns>true if any value is numeric; otherwise, false.</returns>
    public readonly bool AnyNumeric()
         => IsNumeric(Top) || IsNumeric(Left) || IsNumeric(Right) || IsNumeric(Bottom);

    /// <summary>
    /// Determines whether no values of the BoxModel is numeric.
    /// </summary>
    /// <returns>true if all values are not numeric; otherwise, false.</returns>
    public readonly bool AllNotNumeric()
        => !AnyNumeric();

    public readonly bool Equals(BoxModel<T> other)
        => Comparer.Equals(Top, other.Top)
        && Comparer.Equals(Left, other.Left)
        && Comparer.Equals(Right, other.Right)
        && Comparer.Equals(Bottom, other.Bottom);

    public override readonly bool Equals(object? obj)
        => obj is BoxModel<T> other && Equals(other);

    public override readonly int GetHashCode()
        => HashCode.Combine(Top, Left, Right, Bottom);

    public static bool operator ==(BoxModel<T> left, BoxModel<T> right) => left.Equals(right);
    public static bool operator !=(BoxModel<T> left, BoxModel<T> right) => !(left == right);

    /// <summary>
    /// Validates whether all values of the BoxModel should be checking numeric or not.
    /// </summary>
    /// <param name="value">Value to be evaluated</param>
    /// <returns>true if the value is numeric, otherwise, false.</returns>
    public readonly bool IsNumeric(T value)
      => value switch
      {
          null => false,
          sbyte or byte or short or ushort or int or uint or long or ulong or float or double or decimal => true,
          string s => ValidNumberRegEx().IsMatch(s),
          _ => false
      };

    /// <summary>
    /// Validates whether a string value is a valid signed numeric pattern.
    /// To be used by <seealso cref="IsNumeric"/>.
    /// Matches integers and decimals, prefixed with a hyphen character (-) for negative numbers.
    /// </summary>
    /// <returns>
    /// true if the string matches the valid numeric pattern, otherwise, false.
    /// </returns>
    [GeneratedRegex(@"^-?(?:0|[1-9]\d*|(?:0|[1-9]\d*)?\.\d+)$")]
    private static partial Regex ValidNumberRegEx();
}
