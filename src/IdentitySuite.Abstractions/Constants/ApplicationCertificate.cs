using static OpenIddict.Abstractions.OpenIddictConstants;

namespace IdentitySuite.Abstractions.Constants;

/// <summary>
/// Represents the default self-signed certificate used for signing & encryption
/// </summary>
public static class ApplicationCertificate
{
    /// <summary>
    /// Gets the file name of encryption certificate
    /// </summary>
    /// <remarks>
    /// The file should be created by this command
    /// <code>dotnet dev-certs https -v -ep identitysuite-encrypt-raw/encryptionCertificate.pfx -p YOUR_PASSWORD --trust</code>
    /// </remarks>
    public const string Encyption = "encryptionCertificate.pfx";

    /// <summary>
    /// Gets the file name of signing certificate
    /// </summary>
    /// <remarks>
    /// The file should be created by this command
    /// <code>openssl req -x509 -newkey rsa:2048 -keyout RS256-identitysuite-encrypt-raw/signingCertificate.key -out RS256-identitysuite-encrypt-raw/signingCertificate.cer -days 600 -subj /CN=IdentitySuite -sha256 -passout pass:YOUR_PASSWORD</code>
    /// <code>openssl pkcs12 -export -out RS256-identitySuite-encrypt-raw/signingCertificate.pfx -inkey RS256-identitysuite-encrypt-raw/signingCertificate.key -in RS256-identitysuite-encrypt-raw/signingCertificate.cer -password pass:YOUR_PASSWORD</code>
    /// <code>del RS256-identitySuite-encrypt-raw/signingCertificate.key RS256-identitySuite-encrypt-raw/signingCertificate.cer</code>
    /// </remarks>
    public const string Signing = "signingCertificate.pfx";
}
