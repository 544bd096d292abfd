/*
 * Reads a client's message templates, falling back to the default client's rows, and reads,
 * upserts and deletes a client's appearance record. Each single-template lookup queries for the
 * given client first and repeats the same query with ApplicationSession.ClientDefaultName only
 * when nothing came back. The list method loads the client's rows and the default rows together
 * and keeps one per language and message type, preferring the client's own. Reads use
 * AsNoTracking, while the upsert loads a tracked entity so SaveChangesAsync persists the copied
 * fields.
 */
using IdentitySuite.Abstractions.Constants;
using IdentitySuite.Abstractions.Data.Entities;
using IdentitySuite.Core.Data.DbContexts;
using Microsoft.EntityFrameworkCore;

namespace IdentitySuite.Core.Extensions;

public static class ApplicationDbContextExtensions
{
    public static async Task<string?> GetMessageHtmlOrDefaultAsync(this ApplicationDbContext dbContext,
        string clientId, string messageType, string languageCode)
    {
        // A row whose MessageHtml is null also gives null here, so that case falls through to the
        // default client's template as well.
        var message = await dbContext.MessageTemplates.AsNoTracking()
            .Where(p =>
                p.ClientId == clientId
                && p.MessageType == messageType
                && p.LanguageCode == languageCode)
            .Select(p => p.MessageHtml)
            .FirstOrDefaultAsync();
        if (message != null)
        {
            return message;
        }

        // Null when the default client has no matching template either.
        return await dbContext.MessageTemplates.AsNoTracking()
            .Where(p =>
                p.ClientId == ApplicationSession.ClientDefaultName
                && p.MessageType == messageType
                && p.LanguageCode == languageCode)
            .Select(p => p.MessageHtml)
            .FirstOrDefaultAsync();
    }

    public static async Task<MessageTemplate?> GetMessageOrDefaultAsync(this ApplicationDbContext dbContext,
        string clientId, string messageType, string languageCode)
    {
        var message = await dbContext.MessageTemplates.AsNoTracking()
            .FirstOrDefaultAsync(p => 
                p.ClientId == clientId
                && p.MessageType == messageType
                && p.LanguageCode == languageCode);

        if (message is not null)
        {
            return message;
        }

        return await dbContext.MessageTemplates.AsNoTracking()
            .FirstOrDefaultAsync(p =>
                p.ClientId == ApplicationSession.ClientDefaultName
                && p.MessageType == messageType
                && p.LanguageCode == languageCode);
    }

    /// <summary>
    /// Example: client rows {en/Welcome}, default rows {en/Welcome, it/Welcome} give the client's
    /// en/Welcome and the default it/Welcome. With several client rows for one pair, the first in
    /// query order wins.
    /// </summary>
    public static async Task<List<MessageTemplate>> GetMessagesOrDefaultAsync(this ApplicationDbContext dbContext, string clientId)
    {
        var allMessages = await dbContext.MessageTemplates.AsNoTracking()
            .Where(p => p.ClientId == clientId || p.ClientId == ApplicationSession.ClientDefaultName)
            .ToListAsync();

        // Grouping runs in memory after the load. Each group holds at least one row, and the query
        // filter admits only the two client ids, so First finds a default row whenever no client
        // row exists.
        return allMessages
            .GroupBy(p => new { p.LanguageCode, p.MessageType })
            .Select(g => g.FirstOrDefault(p => p.ClientId == clientId)
            ?? g.First(p => p.ClientId == ApplicationSession.ClientDefaultName))
            .ToList();
    }

    public static async Task<ClientAppearance?> GetClientAppearanceAsync(this ApplicationDbContext dbContext,
        string clientId, CancellationToken cancellationToken = default)
    {
        return await dbContext.ClientAppearances
            .AsNoTracking()
            .FirstOrDefaultAsync(x => x.ClientId == clientId, cancellationToken)
            .ConfigureAwait(false);
    }

    public static async Task UpsertClientAppearanceAsync(this ApplicationDbContext dbContext,
        ClientAppearance appearance, CancellationToken cancellationToken = default)
    {
        // Tracked on purpose: the property changes below are written by SaveChangesAsync.
        var existing = await dbContext.ClientAppearances
            .FirstOrDefaultAsync(x => x.ClientId == appearance.ClientId, cancellationToken)
            .ConfigureAwait(false);

        if (existing is null)
        {
            // The passed instance itself becomes tracked and is inserted as given.
            dbContext.ClientAppearances.Add(appearance);
        }
        else
        {
            // Only these four fields are copied onto an existing row; other values on the passed
            // appearance are ignored.
            existing.Template = appearance.Template;
            existing.LogoUrl = appearance.LogoUrl;
            existing.BrandTitle = appearance.BrandTitle;
            existing.BrandSubtitle = appearance.BrandSubtitle;
        }

        await dbContext.SaveChangesAsync(cancellationToken).ConfigureAwait(false);
    }

    public static async Task DeleteClientAppearanceAsync(this ApplicationDbContext dbContext,
        string clientId, CancellationToken cancellationToken = default)
    {
        // Runs a set-based delete in the database without loading entities or calling SaveChanges;
        // no matching row is not an error.
        await dbContext.ClientAppearances
            .Where(x => x.ClientId == clientId)
            .ExecuteDeleteAsync(cancellationToken)
            .ConfigureAwait(false);
    }
}
