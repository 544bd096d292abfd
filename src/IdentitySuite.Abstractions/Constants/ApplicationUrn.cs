namespace IdentitySuite.Abstractions.Constants;

/// <summary>
/// Represents the IANA registered application URN used by the application
/// </summary>
public static class ApplicationUrn
{
    #region Property Urns

    /// <summary>
    /// Urn holding the ClaimDescriptor collection
    /// </summary>
    public const string Claims = "urn:net:identitysuite:property:claims";

    /// <summary>
    /// Urn holding the ClaimType of a ClaimDescriptor collection
    /// </summary>
    public const string Type = "urn:net:identitysuite:property:type";

    #endregion
}
