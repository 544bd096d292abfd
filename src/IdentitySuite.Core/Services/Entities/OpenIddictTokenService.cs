/*
 * Exposes OpenIddict tokens to admin callers as OpenIddictTokenModel objects and deletes or
 * revokes them, recording an admin audit event after each change. Lookups and listings fetch
 * entities from the manager and convert each one through ToModelAsync. Delete and revoke calls run
 * the manager operation first and only then call TrackEvent, so an operation that throws leaves no
 * audit entry. TrackEvent takes the acting user from the claims of the current HTTP request.
 */
using System.Security.Claims;
using System.Text.Json;
using IdentitySuite.Abstractions.Constants;
using IdentitySuite.Abstractions.Data.Entities;
using IdentitySuite.Abstractions.Interfaces;
using IdentitySuite.Abstractions.Interfaces.Entities;
using IdentitySuite.Abstractions.Models.Audit;
using Microsoft.AspNetCore.Http;
using OpenIddict.Abstractions;
using OpenIddict.Core;
using OpenIddict.EntityFrameworkCore.Models;

namespace IdentitySuite.Core.Services.Entities;

/// <summary>
/// OpenIddict token service for the admin UI.
/// Uses <see cref="OpenIddictTokenManager{TToken}"/> directly.
/// </summary>
public sealed class OpenIddictTokenService<TKey>(
    OpenIddictTokenManager<OpenIddictEntityFrameworkCoreToken<TKey>> manager,
    IAuditService auditService,
    IHttpContextAccessor httpContextAccessor)
    : IOpenIddictTokenService where TKey : IEquatable<TKey>
{
    private readonly OpenIddictTokenManager<OpenIddictEntityFrameworkCoreToken<TKey>> _manager = manager;
    private readonly IAuditService _auditService = auditService;
    private readonly IHttpContextAccessor _httpContextAccessor = httpContextAccessor;

    /// <inheritdoc/>
    public async IAsyncEnumerable<OpenIddictTokenModel> FindByAuthorizationIdAsync(
        string authorizationId, [System.Runtime.CompilerServices.EnumeratorCancellation] CancellationToken cancellationToken = default)
    {
        // Each token is converted as the caller enumerates, so results stream instead of being
        // gathered into a list first.
        await foreach (var token in _manager.FindByAuthorizationIdAsync(authorizationId, cancellationToken))
            yield return await ToModelAsync(token, cancellationToken);
    }

    /// <inheritdoc/>
    public async ValueTask<OpenIddictTokenModel?> FindByIdAsync(string id, CancellationToken cancellationToken = default)
    {
        var token = await _manager.FindByIdAsync(id, cancellationToken);
        // An unknown id gives null here, whereas DeleteAsync throws for the same case.
        return token is null ? null : await ToModelAsync(token, cancellationToken);
    }

    /// <inheritdoc/>
    public async IAsyncEnumerable<OpenIddictTokenModel> ListAsync(
        int? count = null, int? offset = null, [System.Runtime.CompilerServices.EnumeratorCancellation] CancellationToken cancellationToken = default)
    {
        await foreach (var token in _manager.ListAsync(count, offset, cancellationToken))
            yield return await ToModelAsync(token, cancellationToken);
    }

    /// <inheritdoc/>
    public ValueTask<long> CountAsync(CancellationToken cancellationToken = default)
        => _manager.CountAsync(cancellationToken);

    /// <inheritdoc/>
    public async ValueTask DeleteAsync(string id, CancellationToken cancellationToken = default)
    {
        // An unknown id throws before anything is deleted or audited.
        var token = await _manager.FindByIdAsync(id, cancellationToken)
            ?? throw new InvalidOperationException($"Token '{id}' not found.");
        await _manager.DeleteAsync(token, cancellationToken);
        // The audit target is the id as passed in, and the target name is left null.
        TrackEvent(SecurityAuditEventTypes.TokenRevoked, id, null);
    }

    /// <inheritdoc/>
    public async ValueTask<long> RevokeAllAsync(CancellationToken cancellationToken = default)
    {
        // Null subject, client, status and type arguments put no filter on the revocation, and the
        // number the manager returns is both audited and returned.
        var count = await _manager.RevokeAsync(null, null, null, null, cancellationToken);
        TrackEvent(SecurityAuditEventTypes.TokensRevokedAll, null, null,
            new TokensRevokedAuditDetails { RevokedCount = count });
        return count;
    }

    /// <inheritdoc/>
    public async ValueTask<long> RevokeByClientAsync(string clientId, CancellationToken cancellationToken = default)
    {
        // Only the client argument is set, so the revocation is narrowed to that client id, which
        // is recorded as the audit target and in the details.
        var count = await _manager.RevokeAsync(null, clientId, null, null, cancellationToken);
        TrackEvent(SecurityAuditEventTypes.TokensRevokedByClient, clientId, null,
            new TokensRevokedAuditDetails { RevokedCount = count, ClientId = clientId });
        return count;
    }

    private async ValueTask<OpenIddictTokenModel> ToModelAsync(
        OpenIddictEntityFrameworkCoreToken<TKey> token, CancellationToken cancellationToken)
    {
        // ToString keeps the model id a string whatever TKey is, and a null key gives a null Id.
        var model = new OpenIddictTokenModel
        {
            Id = token.Id?.ToString(),
        };
        // The manager fills in the remaining model fields from the entity.
        await _manager.PopulateAsync(model, token, cancellationToken);

        return model;
    }

    private void TrackEvent(string eventType, string? targetId, string? targetName,
        IAuditDetails? details = null)
    {
        var user = _httpContextAccessor.HttpContext?.User;
        // The "sub" claim wins over NameIdentifier, and with no HTTP context or neither claim,
        // such as a call outside a request, the actor id is an empty string.
        var actorId = user?.FindFirst("sub")?.Value
            ?? user?.FindFirst(ClaimTypes.NameIdentifier)?.Value
            ?? string.Empty;
        // The name falls back from the "name" claim to ClaimTypes.Name, then to the identity name,
        // and finally to an empty string.
        var actorName = user?.FindFirst("name")?.Value
            ?? user?.FindFirst(ClaimTypes.Name)?.Value
            ?? user?.Identity?.Name
            ?? string.Empty;

        // OccurredOn is taken in UTC at tracking time, which is after the manager call has
        // finished.
        _auditService.Track(new AdminAuditEvent
        {
            EventType = eventType,
            ActorId = actorId,
            ActorName = actorName,
            TargetId = targetId,
            TargetName = targetName,
            TargetType = AdminAuditTargetTypes.Token,
            Details = details,
            OccurredOn = DateTimeOffset.UtcNow
        });
    }
}
