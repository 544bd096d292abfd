using IdentitySuite.Abstractions.Constants;
using IdentitySuite.Core.Services;
using Microsoft.AspNetCore.Hosting;
using Microsoft.Extensions.Configuration;
using System.Text.Json;
using System.Text.Json.Nodes;

namespace IdentitySuite.Core.Extensions;

/// <summary>
/// Extension methods for working with <see cref="IConfigurationRoot"/> to decrypt encrypted configuration values.
/// </summary>
public static class ConfigurationExtensions
{
    /// <summary>
    /// Decrypts all encrypted configuration values in the given <see cref="IConfigurationRoot"/>.
    /// </summary>
    /// <remarks>
    /// Any configuration value that starts with the prefix <c>:==:</c> is treated as an encrypted value and
    /// will be decrypted using the provided <see cref="EncryptionService"/>.
    /// </remarks>
    /// <example>
    /// var root = new ConfigurationBuilder()
    ///     .AddJsonFile("appsettings.json")
    ///     .Build()
    ///     .Decrypt(new EncryptionService(config));
    /// </example>
    public static IConfigurationRoot Decrypt(this IConfigurationRoot root, EncryptionService encryptionService)
    {
        void DecryptChildren(IConfiguration parent)
        {
            foreach (IConfigurationSection child in parent.GetChildren())
            {
                if (child.Value?.StartsWith(ApplicationBase.CipherPrefix) ?? false)
                {
                    var encryptedString = child.Value[ApplicationBase.CipherPrefix.Length..];
                    parent[child.Key] = encryptionService.Decrypt(encryptedString);
                }

                DecryptChildren(child);
            }
        }

        DecryptChildren(root);
        return root;
    }

    /// <summary>
    /// Decrypts all encrypted configuration values in the given <see cref="IConfigurationSection"/>.
    /// </summary>
    /// <remarks>
    /// Any configuration value that starts with the prefix <c>:==:</c> is treated as an encrypted value and
    /// will be decrypted using the provided <see cref="EncryptionService"/>.
    /// </remarks>
    /// <example>
    /// var section = configuration.GetSection("MySettings")
    ///     .DecryptSection(new EncryptionService(config));
    /// </example>
    public static IConfigurationSection DecryptSection(this IConfigurationSection section, EncryptionService encryptionService)
    {
        void DecryptChildren(IConfiguration parent)
        {
            foreach (IConfigurationSection child in parent.GetChildren())
            {
                if (child.Value?.StartsWith(ApplicationBase.CipherPrefix) ?? false)
                {
                    var encryptedString = child.Value[ApplicationBase.CipherPrefix.Length..];
                    parent[child.Key] = encryptionService.Decrypt(encryptedString);
                }

                DecryptChildren(child);
            }
        }

        DecryptChildren(section);
        return section;
    }

    /// <summary>
    /// Updates the value of the primary configuration source.
    /// </summary>
    /// <param name="environment">web environment</param>
    /// <param name="key">key to update</param>
    /// <param name="value">the new value</param>
    /// <param name="cancellationToken">a <see cref="CancellationToken" />.</param>
    /// <returns>A task that writes all the content on the file where the original value is change or inserted.</returns>
    /// <exception cref="InvalidOperationException">Thrown when the settings file does not contain a JSON object.</exception>
    public static async Task UpdateSettingValueAsync(this IWebHostEnvironment environment, string key, JsonNode? value, CancellationToken cancellationToken = default)
    {
        string filePath = Path.Combine(environment.ContentRootPath, ApplicationBase.DefaultFolder, $"identitySuiteSettings.{environment.EnvironmentName}.json");

        var json = await File.ReadAllTextAsync(filePath, cancellationToken);
        var jsonRootNode = JsonNode.Parse(json) as JsonObject
            ?? throw new InvalidOperationException($"Failed to parse appsettings.{environment.EnvironmentName}.json");

        var keySegments = key.Split(':');
        var currentNode = jsonRootNode;

        for (int i = 0; i < keySegments.Length - 1; i++)
        {
            if (currentNode[keySegments[i]] is JsonObject nextNode)
            {
                currentNode = nextNode;
            }
            else
            {
                var newNode = new JsonObject();
                currentNode[keySegments[i]] = newNode;
                currentNode = newNode;
            }
        }

        currentNode[keySegments[^1]] = value;
        await File.WriteAllTextAsync(filePath, jsonRootNode.ToJsonString(new JsonSerializerOptions { WriteIndented = true }), cancellationToken);
    }
}
