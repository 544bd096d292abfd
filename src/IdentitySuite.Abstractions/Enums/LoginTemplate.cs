namespace IdentitySuite.Abstractions.Enums;

/// <summary>
/// Layout template used by the Login page.
/// </summary>
public enum LoginTemplate
{
    Centered = 1,
    SplitFormRight = 2,
    SplitFormLeft = 3,
    FullPage = 4
}
