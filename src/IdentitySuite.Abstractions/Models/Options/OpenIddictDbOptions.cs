using System;

namespace IdentitySuite.Abstractions.Models.Options;

/// <summary>
/// Configuration options for the OpenIddict subsystem.
/// These settings control which DbContext is used and where migrations are discovered.
/// </summary>
public sealed class OpenIddictDbOptions
{
    /// <summary>
    /// The type of the OpenIddict DbContext to use.
    /// </summary>
    public Type? DbContextType { get; set; }

    /// <summary>
    /// The type used for OpenIddict entity primary keys (applications, authorizations, tokens, scopes).
    /// Defaults to <see cref="Guid"/> for backward compatibility.
    /// Should match <see cref="IdentityDbOptions.KeyType"/> for consistent data access.
    /// </summary>
    public Type KeyType { get; set; } = typeof(Guid);

    /// <summary>
    /// Assembly name where OpenIddict EF Core migrations reside.
    /// Usually the same as the startup assembly.
    /// </summary>
    public string? MigrationsAssembly { get; set; }
}
