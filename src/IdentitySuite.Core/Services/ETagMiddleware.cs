/*
 * Middleware for GET and HEAD requests under /resources that map to an existing file in the
 * resources folder: it hashes the file's bytes into an ETag, answers 304 itself when If-None-Match
 * matches, and otherwise lets later middleware serve the file with that ETag and no-cache
 * attached. Other requests, including paths with no file or ones naming a directory, pass straight
 * to the next middleware.
 */
using System.Security.Cryptography;
using IdentitySuite.Abstractions.Constants;
using Microsoft.Extensions.FileProviders;
using Microsoft.Net.Http.Headers;

namespace IdentitySuite.Core.Services;

/// <summary>
/// Gives each file served under /resources an ETag made from its content, and answers 304 Not Modified
/// when the request's If-None-Match names it, so a client's changed stylesheet is fetched at once.
/// </summary>
public sealed class ETagMiddleware(RequestDelegate next, IWebHostEnvironment environment)
{
    private static readonly PathString ResourcesPath = "/resources";
    private readonly PhysicalFileProvider fileProvider = new(Path.Combine(environment.ContentRootPath, ApplicationBase.DefaultFolder, ApplicationBase.ResourcesFolder));

    public async Task InvokeAsync(HttpContext context)
    {
        if (!HttpMethods.IsGet(context.Request.Method) && !HttpMethods.IsHead(context.Request.Method)
            || !context.Request.Path.StartsWithSegments(ResourcesPath, out var remaining))
        {
            await next(context);
            return;
        }

        var file = fileProvider.GetFileInfo(remaining.Value ?? "");
        if (!file.Exists || file.IsDirectory)
        {
            await next(context);
            return;
        }

        string etag;
        await using (var stream = file.CreateReadStream())
        {
            // The tag is the first 32 hex digits (128 bits) of the SHA-256 of the whole file, in
            // quotes with no W/ prefix; the file is read in full on every matching request.
            etag = $"\"{Convert.ToHexString(await SHA256.HashDataAsync(stream, context.RequestAborted))[..32]}\"";
        }

        // Each header value is split on commas, so a list such as "a", "b" matches on any entry,
        // and "*" matches any existing file; a W/-prefixed copy of the tag does not match.
        if (context.Request.Headers.IfNoneMatch.Any(value => value is not null && value.Split(',').Any(tag => tag.Trim() == etag || tag.Trim() == "*")))
        {
            context.Response.StatusCode = StatusCodes.Status304NotModified;
            context.Response.Headers.ETag = etag;
            return;
        }

        // The headers are added only when the later middleware starts its response, so they go out
        // on whatever it sends; no-cache makes clients check back with this ETag before each
        // reuse.
        context.Response.OnStarting(() =>
        {
            context.Response.Headers.ETag = etag;
            context.Response.Headers.CacheControl = "no-cache";
            return Task.CompletedTask;
        });
        await next(context);
    }
}
