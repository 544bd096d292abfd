/*
 * Defines operations on OpenIddict tokens as OpenIddictTokenModel: lookup by id or by
 * authorization, paged listing, count, delete by id, and bulk revocation.
 */
using System.Collections.Immutable;
using System.Text.Json;
using IdentitySuite.Abstractions.Data.Entities;
using OpenIddict.Abstractions;

namespace IdentitySuite.Abstractions.Interfaces.Entities;

public interface IOpenIddictTokenService
{
    IAsyncEnumerable<OpenIddictTokenModel> FindByAuthorizationIdAsync(string authorizationId, CancellationToken cancellationToken = default);
    ValueTask<OpenIddictTokenModel?> FindByIdAsync(string id, CancellationToken cancellationToken = default);
    IAsyncEnumerable<OpenIddictTokenModel> ListAsync(int? count = null, int? offset = null, CancellationToken cancellationToken = default);
    ValueTask<long> CountAsync(CancellationToken cancellationToken = default);
    ValueTask DeleteAsync(string id, CancellationToken cancellationToken = default);
    /// <summary>
    /// Each revocation returns a long; RevokeByClientAsync narrows the revocation to one client id.
    /// </summary>
    ValueTask<long> RevokeAllAsync(CancellationToken cancellationToken = default);
    ValueTask<long> RevokeByClientAsync(string clientId, CancellationToken cancellationToken = default);
}
