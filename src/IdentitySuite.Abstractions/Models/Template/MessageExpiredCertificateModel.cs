/*
 * Carries certificate metadata for an expired-certificate message; the list starts empty.
 */
using IdentitySuite.Abstractions.Models.Certificate;

namespace IdentitySuite.Abstractions.Models.Template;

public sealed class MessageExpiredCertificateModel : EmailMessageModel
{
    public List<CertificateMetadata> Certificates { get; init; } = [];

    public override Dictionary<string, object> Parameters()
    {
        // Passes the list object itself, with the account, under keys named after the properties.
        return new Dictionary<string, object>
        {
            { nameof(Certificates), Certificates },
            { nameof(Account), Account },
        };
    }
}
