/*
 * Defines storage operations for OpenIddict authorizations as OpenIddictAuthorizationModel: paged
 * listing, lookup by id or streamed by subject, create, update and delete, a count, and revocation
 * by id.
 */
using System.Collections.Immutable;
using System.Text.Json;
using IdentitySuite.Abstractions.Data.Entities;
using OpenIddict.Abstractions;

namespace IdentitySuite.Abstractions.Interfaces.Entities;

public interface IOpenIddictAuthorizationService
{
    IAsyncEnumerable<OpenIddictAuthorizationModel> ListAsync(int? count = null, int? offset = null, CancellationToken cancellationToken = default);
    ValueTask<OpenIddictAuthorizationModel?> FindByIdAsync(string id, CancellationToken cancellationToken = default);
    /// <summary>
    /// Streams the authorizations for a subject as an async sequence, since a subject can have
    /// several.
    /// </summary>
    IAsyncEnumerable<OpenIddictAuthorizationModel> FindBySubjectAsync(string subject, CancellationToken cancellationToken = default);
    ValueTask<OpenIddictAuthorizationModel> CreateAsync(OpenIddictAuthorizationDescriptor descriptor, CancellationToken cancellationToken = default);
    ValueTask UpdateAsync(string id, OpenIddictAuthorizationDescriptor descriptor, CancellationToken cancellationToken = default);
    ValueTask DeleteAsync(string id, CancellationToken cancellationToken = default);
    ValueTask<long> CountAsync(CancellationToken cancellationToken = default);
    /// <summary>
    /// Reports whether revocation succeeded as a bool.
    /// </summary>
    ValueTask<bool> TryRevokeAsync(string id, CancellationToken cancellationToken = default);
}
