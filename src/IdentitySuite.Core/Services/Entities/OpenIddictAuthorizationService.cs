/*
 * Wraps an OpenIddict authorization manager for Entity Framework Core entities keyed by TKey, and
 * exposes list, lookup, create, update, delete, count and revoke operations that use string ids
 * and OpenIddictAuthorizationModel objects. Each entity handed back to a caller passes through
 * ToModelAsync, which sets the id as a string and lets the manager fill in the remaining fields.
 * Update and delete look the entity up first and throw when it is absent, while revoke returns
 * false instead. Only a successful revocation is sent to the audit service, with the acting user
 * read from the current HTTP context.
 */
using IdentitySuite.Abstractions.Constants;
using IdentitySuite.Abstractions.Interfaces;
using System.Runtime.CompilerServices;
using System.Security.Claims;
using IdentitySuite.Abstractions.Data.Entities;
using IdentitySuite.Abstractions.Interfaces.Entities;
using IdentitySuite.Abstractions.Models.Audit;
using Microsoft.AspNetCore.Http;
using OpenIddict.Abstractions;
using OpenIddict.Core;
using OpenIddict.EntityFrameworkCore.Models;

namespace IdentitySuite.Core.Services.Entities;

public sealed class OpenIddictAuthorizationService<TKey> : IOpenIddictAuthorizationService
    where TKey : IEquatable<TKey>
{
    private readonly OpenIddictAuthorizationManager<OpenIddictEntityFrameworkCoreAuthorization<TKey>> manager;
    private readonly IAuditService auditService;
    private readonly IHttpContextAccessor httpContextAccessor;

    public OpenIddictAuthorizationService(OpenIddictAuthorizationManager<OpenIddictEntityFrameworkCoreAuthorization<TKey>> manager, IAuditService auditService, IHttpContextAccessor httpContextAccessor)
    {
        this.manager = manager;
        this.auditService = auditService;
        this.httpContextAccessor = httpContextAccessor;
    }

    /// <summary>
    /// Count and offset go to the manager unchanged, and each entity is converted only when the
    /// caller advances the enumeration, so a slow consumer never holds a fully materialised list.
    /// </summary>
    public async IAsyncEnumerable<OpenIddictAuthorizationModel> ListAsync(int? count = null, int? offset = null,
        [EnumeratorCancellation] CancellationToken cancellationToken = default)
    {
        await foreach (var auth in manager.ListAsync(count, offset, cancellationToken))
        {
            yield return await ToModelAsync(auth, cancellationToken);
        }
    }

    public async ValueTask<OpenIddictAuthorizationModel?> FindByIdAsync(string id,
        CancellationToken cancellationToken = default)
    {
        var auth = await manager.FindByIdAsync(id, cancellationToken);
        // A missing id yields null rather than an exception, unlike UpdateAsync and DeleteAsync.
        return auth is null ? null : await ToModelAsync(auth, cancellationToken);
    }

    public async IAsyncEnumerable<OpenIddictAuthorizationModel> FindBySubjectAsync(string subject,
        [EnumeratorCancellation] CancellationToken cancellationToken = default)
    {
        await foreach (var auth in manager.FindBySubjectAsync(subject, cancellationToken))
        {
            yield return await ToModelAsync(auth, cancellationToken);
        }
    }

    public async ValueTask<OpenIddictAuthorizationModel> CreateAsync(OpenIddictAuthorizationDescriptor descriptor, CancellationToken cancellationToken = default)
    {
        var auth = await manager.CreateAsync(descriptor, cancellationToken);
        return await ToModelAsync(auth, cancellationToken);
    }

    public async ValueTask UpdateAsync(string id, OpenIddictAuthorizationDescriptor descriptor,
        CancellationToken cancellationToken = default)
    {
        // The descriptor is copied onto the loaded entity before UpdateAsync persists it;
        // reversing the two calls would save the old values.
        var auth = await manager.FindByIdAsync(id, cancellationToken) ?? throw new InvalidOperationException($"Authorization '{id}' not found.");
        await manager.PopulateAsync(auth, descriptor, cancellationToken);
        await manager.UpdateAsync(auth, cancellationToken);
    }

    public async ValueTask DeleteAsync(string id, CancellationToken cancellationToken = default)
    {
        // Deleting an unknown id throws rather than being treated as already done.
        var auth = await manager.FindByIdAsync(id, cancellationToken) ?? throw new InvalidOperationException($"Authorization '{id}' not found.");
        await manager.DeleteAsync(auth, cancellationToken);
    }

    public ValueTask<long> CountAsync(CancellationToken cancellationToken = default)
    {
        return manager.CountAsync(cancellationToken);
    }

    /// <summary>
    /// When the entity's Id is null the model's Id starts as null, since the null-conditional call
    /// yields no string.
    /// </summary>
    private async ValueTask<OpenIddictAuthorizationModel> ToModelAsync(OpenIddictEntityFrameworkCoreAuthorization<TKey> auth, CancellationToken cancellationToken)
    {
        var model = new OpenIddictAuthorizationModel
        {
            Id = auth.Id?.ToString()
        };
        await manager.PopulateAsync(model, auth, cancellationToken);
        return model;
    }

    public async ValueTask<bool> TryRevokeAsync(string id, CancellationToken cancellationToken = default)
    {
        var auth = await manager.FindByIdAsync(id, cancellationToken);
        if (auth is null)
            return false;

        // False here means the manager declined to revoke, which callers cannot tell apart from an
        // unknown id.
        var result = await manager.TryRevokeAsync(auth, cancellationToken);
        if (result)
        {
            // Only a revocation that actually happened is audited, and no target name is supplied.
            TrackEvent(SecurityAuditEventTypes.TokenRevoked, id, null);
        }

        return result;
    }

    private void TrackEvent(string eventType, string? targetId, string? targetName, IAuditDetails? details = null)
    {
        // Without an HTTP context or user, both actor fields fall through to empty strings rather
        // than null.
        var user = httpContextAccessor.HttpContext?.User;
        // Prefers the OpenIddict subject claim and falls back to the standard name identifier
        // claim.
        var actorId = user?.FindFirst(OpenIddictConstants.Claims.Subject)?.Value
                      ?? user?.FindFirst(ClaimTypes.NameIdentifier)?.Value
                      ?? string.Empty;
        // Tries the OpenIddict name claim, then the standard name claim, then the identity's own
        // name.
        var actorName = user?.FindFirst(OpenIddictConstants.Claims.Name)?.Value
                        ?? user?.FindFirst(ClaimTypes.Name)?.Value
                        ?? user?.Identity?.Name
                        ?? string.Empty;

        // The timestamp is taken in UTC at the moment of tracking, not when the revocation was
        // requested.
        auditService.Track(new AdminAuditEvent
        {
            EventType = eventType,
            ActorId = actorId,
            ActorName = actorName,
            TargetId = targetId,
            TargetName = targetName,
            TargetType = "Authorization",
            Details = details,
            OccurredOn = DateTimeOffset.UtcNow
        });
    }
}
