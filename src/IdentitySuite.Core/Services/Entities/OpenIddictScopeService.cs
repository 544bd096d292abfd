/*
 * Wraps an OpenIddict scope manager for Entity Framework Core scopes: it turns each stored scope
 * into an OpenIddictScopeModel and records admin audit events for writes. Reads pass through to
 * the manager and convert each result through ToModelAsync. Create, update and delete call the
 * manager first and record the audit event afterwards, so a store call that throws records
 * nothing. Audit events take the acting user from the claims of the current HTTP request, and use
 * empty strings when there is no request or user.
 */
using System.Collections.Immutable;
using System.Runtime.CompilerServices;
using System.Security.Claims;
using IdentitySuite.Abstractions.Constants;
using IdentitySuite.Abstractions.Data.Entities;
using IdentitySuite.Abstractions.Interfaces;
using IdentitySuite.Abstractions.Interfaces.Entities;
using IdentitySuite.Abstractions.Models.Audit;
using Microsoft.AspNetCore.Http;
using OpenIddict.Abstractions;
using OpenIddict.Core;
using OpenIddict.EntityFrameworkCore.Models;

namespace IdentitySuite.Core.Services.Entities
{
    /// <summary>
    /// TKey is the key type of the stored scopes, and its ToString result becomes the model's Id.
    /// </summary>
    public sealed class OpenIddictScopeService<TKey>(
        OpenIddictScopeManager<OpenIddictEntityFrameworkCoreScope<TKey>> manager,
        IAuditService auditService,
        IHttpContextAccessor httpContextAccessor) : IOpenIddictScopeService
        where TKey : IEquatable<TKey>
    {
        private readonly OpenIddictScopeManager<OpenIddictEntityFrameworkCoreScope<TKey>> _manager = manager;
        private readonly IAuditService _auditService = auditService;
        private readonly IHttpContextAccessor _httpContextAccessor = httpContextAccessor;

        /// <summary>
        /// Results stream lazily, so each scope is converted only when the caller pulls it.
        /// EnumeratorCancellation lets a token passed to WithCancellation reach both the manager's
        /// enumeration and each conversion. count and offset are passed to the manager unchanged.
        /// </summary>
        public async IAsyncEnumerable<OpenIddictScopeModel> ListAsync(
            int? count = null,
            int? offset = null,
            [EnumeratorCancellation] CancellationToken cancellationToken = default)
        {
            await foreach (var scope in _manager.ListAsync(count, offset, cancellationToken))
            {
                yield return await ToModelAsync(scope, cancellationToken);
            }
        }

        public async ValueTask<OpenIddictScopeModel?> FindByNameAsync(string name, CancellationToken cancellationToken = default)
        {
            var scope = await _manager.FindByNameAsync(name, cancellationToken);
            // An unknown name returns null instead of throwing.
            return scope is null ? null : await ToModelAsync(scope, cancellationToken);
        }

        public async ValueTask<OpenIddictScopeModel?> FindByIdAsync(string id, CancellationToken cancellationToken = default)
        {
            var scope = await _manager.FindByIdAsync(id, cancellationToken);
            return scope is null ? null : await ToModelAsync(scope, cancellationToken);
        }

        public async IAsyncEnumerable<OpenIddictScopeModel> FindByNamesAsync(
            ImmutableArray<string> names,
            [EnumeratorCancellation] CancellationToken cancellationToken = default)
        {
            // Each matched scope is converted one at a time as the caller enumerates.
            await foreach (var scope in _manager.FindByNamesAsync(names, cancellationToken))
            {
                yield return await ToModelAsync(scope, cancellationToken);
            }
        }

        public async IAsyncEnumerable<OpenIddictScopeModel> FindByResourceAsync(
            string resource,
            [EnumeratorCancellation] CancellationToken cancellationToken = default)
        {
            await foreach (var scope in _manager.FindByResourceAsync(resource, cancellationToken))
            {
                yield return await ToModelAsync(scope, cancellationToken);
            }
        }

        public async ValueTask<OpenIddictScopeModel> CreateAsync(OpenIddictScopeDescriptor descriptor, CancellationToken cancellationToken = default)
        {
            var scope = await _manager.CreateAsync(descriptor, cancellationToken);
            var model = await ToModelAsync(scope, cancellationToken);
            // The audit target id is the scope name, not its stored key. The model's resources are
            // copied into the details so the event records them as created.
            TrackScopeEvent(AdminAuditEventTypes.ApiScopeCreated, model.Name!, model.DisplayName,
                new ApiScopeAuditDetails { Name = model.Name, DisplayName = model.DisplayName, Resources = [.. model.Resources] });
            return model;
        }

        public async ValueTask UpdateAsync(string id, OpenIddictScopeDescriptor descriptor, CancellationToken cancellationToken = default)
        {
            // A missing id throws InvalidOperationException before anything is changed, unlike the
            // find methods, which return null.
            var scope = await _manager.FindByIdAsync(id, cancellationToken)
                ?? throw new InvalidOperationException($"Scope '{id}' not found.");
            // The descriptor is copied onto the loaded entity and then saved. The audit event uses
            // the descriptor's values, meaning what was requested, not a reread of the stored
            // scope.
            await _manager.PopulateAsync(scope, descriptor, cancellationToken);
            await _manager.UpdateAsync(scope, cancellationToken);
            TrackScopeEvent(AdminAuditEventTypes.ApiScopeUpdated, descriptor.Name!, descriptor.DisplayName,
                new ApiScopeAuditDetails { Name = descriptor.Name, DisplayName = descriptor.DisplayName, Resources = [.. descriptor.Resources] });
        }

        public async ValueTask DeleteAsync(string id, CancellationToken cancellationToken = default)
        {
            var scope = await _manager.FindByIdAsync(id, cancellationToken)
                ?? throw new InvalidOperationException($"Scope '{id}' not found.");
            // The name and display name are read before deletion because the entity can no longer
            // be queried afterwards. The delete event carries no resource list.
            var name = await _manager.GetNameAsync(scope, cancellationToken);
            var displayName = await _manager.GetDisplayNameAsync(scope, cancellationToken);
            await _manager.DeleteAsync(scope, cancellationToken);
            TrackScopeEvent(AdminAuditEventTypes.ApiScopeDeleted, name!, displayName,
                new ApiScopeAuditDetails { Name = name, DisplayName = displayName });
        }

        public ValueTask<long> CountAsync(CancellationToken cancellationToken = default) => _manager.CountAsync(cancellationToken);

        public async ValueTask<ImmutableArray<string>> GetResourcesAsync(string name, CancellationToken cancellationToken = default)
        {
            var scope = await _manager.FindByNameAsync(name, cancellationToken);
            // An unknown name yields an empty array rather than null or an exception.
            return scope is null ? ImmutableArray<string>.Empty : await _manager.GetResourcesAsync(scope, cancellationToken);
        }

        /// <summary>
        /// Reads the resources already on the model without querying the store, so it reflects the
        /// model as it was when it was loaded.
        /// </summary>
        public ValueTask<ImmutableArray<string>> GetResourcesAsync(OpenIddictScopeModel model, CancellationToken cancellationToken = default)
            => ValueTask.FromResult(model.Resources.ToImmutableArray());

        /// <summary>
        /// Public so callers can record API resource events with the same actor lookup. Here the
        /// resource's client id is used as the target id.
        /// </summary>
        public void TrackApiResourceEvent(string eventType, string resourceClientId, string displayName, ApiResourceAuditDetails details)
            => TrackEvent(eventType, resourceClientId, displayName, AdminAuditTargetTypes.ApiResource, details);

        private void TrackScopeEvent(string eventType, string targetId, string targetName, IAuditDetails? details = null)
            => TrackEvent(eventType, targetId, targetName, AdminAuditTargetTypes.ApiScope, details);

        private void TrackEvent(string eventType, string targetId, string targetName, string targetType, IAuditDetails? details = null)
        {
            var user = _httpContextAccessor.HttpContext?.User;
            // The actor id comes from the "sub" claim, then from NameIdentifier, and otherwise is
            // empty. For example, a principal whose only id claim is NameIdentifier "42" yields
            // "42".
            var actorId = user?.FindFirst("sub")?.Value
                ?? user?.FindFirst(ClaimTypes.NameIdentifier)?.Value ?? string.Empty;
            // The name comes from the "name" claim, then from ClaimTypes.Name, then from the
            // identity's name, and otherwise is empty.
            var actorName = user?.FindFirst("name")?.Value
                ?? user?.FindFirst(ClaimTypes.Name)?.Value
                ?? user?.Identity?.Name ?? string.Empty;

            // The timestamp is taken in UTC when tracking runs, which is after the store change
            // has finished.
            _auditService.Track(new AdminAuditEvent
            {
                OccurredOn = DateTimeOffset.UtcNow,
                EventType = eventType,
                ActorId = actorId,
                ActorName = actorName,
                TargetId = targetId,
                TargetName = targetName,
                TargetType = targetType,
                Details = details,
            });
        }

        private async ValueTask<OpenIddictScopeModel> ToModelAsync(OpenIddictEntityFrameworkCoreScope<TKey> scope, CancellationToken cancellationToken)
        {
            // The Id is set from the entity's key (null when the key is null), and then the
            // manager fills the remaining model fields from the entity.
            var model = new OpenIddictScopeModel { Id = scope.Id?.ToString() };
            await _manager.PopulateAsync(model, scope, cancellationToken);
            return model;
        }
    }
}
