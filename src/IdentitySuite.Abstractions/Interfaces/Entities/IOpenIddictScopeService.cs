/*
 * Defines storage operations for OpenIddict scopes as OpenIddictScopeModel: paged listing, lookup
 * by name, id, resource or a set of names, the resource list of a scope, create, update, delete
 * and a count, plus recording API resource audit events.
 */
using System.Collections.Immutable;
using System.Text.Json;
using IdentitySuite.Abstractions.Data.Entities;
using IdentitySuite.Abstractions.Models.Audit;
using OpenIddict.Abstractions;

namespace IdentitySuite.Abstractions.Interfaces.Entities;

public interface IOpenIddictScopeService
{
    IAsyncEnumerable<OpenIddictScopeModel> ListAsync(int? count = null, int? offset = null, CancellationToken cancellationToken = default);
    ValueTask<OpenIddictScopeModel?> FindByNameAsync(string name, CancellationToken cancellationToken = default);
    ValueTask<OpenIddictScopeModel?> FindByIdAsync(string id, CancellationToken cancellationToken = default);
    /// <summary>
    /// Streams the scopes tied to a resource; GetResourcesAsync goes the other way and lists a
    /// scope's resources.
    /// </summary>
    IAsyncEnumerable<OpenIddictScopeModel> FindByResourceAsync(string resource, CancellationToken cancellationToken = default);
    ValueTask<ImmutableArray<string>> GetResourcesAsync(string name, CancellationToken cancellationToken = default);
    /// <summary>
    /// Takes a loaded model instead of a scope name.
    /// </summary>
    ValueTask<ImmutableArray<string>> GetResourcesAsync(OpenIddictScopeModel model, CancellationToken cancellationToken = default);
    IAsyncEnumerable<OpenIddictScopeModel> FindByNamesAsync(ImmutableArray<string> names, CancellationToken cancellationToken = default);
    ValueTask<OpenIddictScopeModel> CreateAsync(OpenIddictScopeDescriptor descriptor, CancellationToken cancellationToken = default);
    ValueTask UpdateAsync(string id, OpenIddictScopeDescriptor descriptor, CancellationToken cancellationToken = default);
    ValueTask DeleteAsync(string id, CancellationToken cancellationToken = default);
    ValueTask<long> CountAsync(CancellationToken cancellationToken = default);
    /// <summary>
    /// Synchronous and returns nothing; it takes the event type, the resource's client id, its
    /// display name and ApiResourceAuditDetails.
    /// </summary>
    void TrackApiResourceEvent(string eventType, string resourceClientId, string displayName, ApiResourceAuditDetails details);
}
