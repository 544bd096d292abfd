/*
 * Defines storage operations for OpenIddict client applications, exposed as
 * OpenIddictApplicationModel: paged listing, lookup by client id or by id, creation or cloning
 * from an OpenIddictApplicationDescriptor, update and delete by id, and a count. Every member
 * takes an optional CancellationToken.
 */
using System.Collections.Immutable;
using System.Text.Json;
using IdentitySuite.Abstractions.Data.Entities;
using IdentitySuite.Abstractions.Models.Audit;
using OpenIddict.Abstractions;

namespace IdentitySuite.Abstractions.Interfaces.Entities;

public interface IOpenIddictApplicationService
{
    /// <summary>
    /// count and offset page the listing, and both default to null.
    /// </summary>
    IAsyncEnumerable<OpenIddictApplicationModel> ListAsync(int? count = null, int? offset = null, CancellationToken cancellationToken = default);
    ValueTask<OpenIddictApplicationModel?> FindByClientIdAsync(string clientId, CancellationToken cancellationToken = default);
    ValueTask<OpenIddictApplicationModel?> FindByIdAsync(string id, CancellationToken cancellationToken = default);
    ValueTask<OpenIddictApplicationModel> CreateAsync(OpenIddictApplicationDescriptor descriptor, CancellationToken cancellationToken = default);
    /// <summary>
    /// Creates from the descriptor and also receives the client id of the application being cloned.
    /// </summary>
    ValueTask<OpenIddictApplicationModel> CloneAsync(OpenIddictApplicationDescriptor descriptor, string clonedFromClientId, CancellationToken cancellationToken = default);
    ValueTask UpdateAsync(string id, OpenIddictApplicationDescriptor descriptor, CancellationToken cancellationToken = default);
    ValueTask DeleteAsync(string id, CancellationToken cancellationToken = default);
    ValueTask<long> CountAsync(CancellationToken cancellationToken = default);
}
