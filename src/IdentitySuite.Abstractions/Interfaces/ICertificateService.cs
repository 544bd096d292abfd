/*
 * Builds the certificate store from OpenIddict options, migrates certificates to another provider
 * asynchronously, and reports certificate details, leaving expired ones out unless asked.
 */
using IdentitySuite.Abstractions.Models.Certificate;
using IdentitySuite.Abstractions.Models.Options;
using System.Threading;

namespace IdentitySuite.Abstractions.Interfaces;

public interface ICertificateService
{
    CertificatesStore Initialize(OpenIddictOptions options);
    Task MigrateToProviderAsync(ICertificateProvider newProvider, CancellationToken cancellationToken = default);
    CertificatesDetails GetCertificatesDetails(OpenIddictOptions options, bool includeExpired = false);
}
