/*
 * At startup, creates the clients folder with css, img and consent subfolders under the content
 * root and copies the bundled default stylesheet and consent file there. It then serves that
 * resources folder at /resources behind the ETag middleware before mapping static assets.
 */
using IdentitySuite.Abstractions.Constants;
using IdentitySuite.Core.Services;
using Microsoft.Extensions.FileProviders;

namespace IdentitySuite.Core.Extensions;

public static class StaticFilesExtensions
{
    public static void UseStaticFiles(this WebApplication app)
    {
        // Defaults are copied from the build output folder into the content root, where the
        // per-client files live.
        var path = Path.Combine(AppContext.BaseDirectory, ApplicationBase.DefaultFolder, ApplicationBase.ResourcesFolder, ApplicationBase.BuilderFolder);

        var resourcesPath = Path.Combine(app.Environment.ContentRootPath, ApplicationBase.DefaultFolder, ApplicationBase.ResourcesFolder);
        var clientsPath = Path.Combine(resourcesPath, ApplicationBase.ClientsFolder);
        EnsureDirectoryExists(clientsPath);
        foreach (var subDir in new[] { ApplicationBase.CssFolder, ApplicationBase.ImageFolder, ApplicationBase.ConsentFolder })
        {
            EnsureDirectoryExists(Path.Combine(clientsPath, subDir));
        }

        EnsureFileIsUpToDate(Path.Combine(clientsPath, ApplicationBase.CssFolder, ApplicationSession.DefaultClientCssFile), Path.Combine(path, ApplicationBase.DefaultCssFile));
        EnsureFileIsUpToDate(Path.Combine(clientsPath, ApplicationBase.ConsentFolder, ApplicationSession.DefaultClientConsentFile), Path.Combine(path, ApplicationBase.DefaultConsentFile));
        
        app.UseMiddleware<ETagMiddleware>();
        app.UseStaticFiles(new StaticFileOptions
        {
            FileProvider = new PhysicalFileProvider(resourcesPath),
            RequestPath = "/resources"
        });
        app.MapStaticAssets();
    }

    private static void EnsureDirectoryExists(string path)
    {
        if (!Directory.Exists(path))
        {
            Directory.CreateDirectory(path);
        }
    }

    private static void EnsureFileIsUpToDate(string targetPath, string sourcePath)
    {
        var sourceFileInfo = new FileInfo(sourcePath);
        var targetFileInfo = new FileInfo(targetPath);

        // Copies when the target is missing or the bundled file is newer, so an upgraded default
        // replaces the served copy while an unchanged one is left alone.
        if (!targetFileInfo.Exists || sourceFileInfo.LastWriteTimeUtc > targetFileInfo.LastWriteTimeUtc)
        {
            File.Copy(sourcePath, targetPath, true);
        }
    }
}
