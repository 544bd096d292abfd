using System;
using IdentitySuite.Abstractions.Data.Entities;

namespace IdentitySuite.Abstractions.Models.Options;

/// <summary>
/// Configuration options for the Identity subsystem.
/// These settings control which DbContext is used and where migrations are discovered.
/// </summary>
public sealed class IdentityDbOptions
{
    /// <summary>
    /// The type of the Identity DbContext to use.
    /// </summary>
    public Type? DbContextType { get; set; }

    /// <summary>
    /// The type of the key used for <see cref="IdentitySuiteUser{TKey}"/> and <see cref="IdentitySuiteRole{TKey}"/>.
    /// Defaults to <see cref="Guid"/> for backward compatibility.
    /// </summary>
    public Type KeyType { get; set; } = typeof(Guid);

    /// <summary>
    /// The type of the application user entity.
    /// Defaults to <see cref="DefaultIdentitySuiteUser"/>.
    /// </summary>
    public Type UserType { get; set; } = typeof(DefaultIdentitySuiteUser);

    /// <summary>
    /// The type of the application role entity.
    /// Defaults to <see cref="DefaultIdentitySuiteRole"/>.
    /// </summary>
    public Type RoleType { get; set; } = typeof(DefaultIdentitySuiteRole);

    public Type UserStoreType { get; set; }

    public Type RoleStoreType { get; set; }

    /// <summary>
    /// Overrides the default Identity <c>UserManager</c> with a custom implementation.
    /// Must derive from <c>Microsoft.AspNetCore.Identity.UserManager&lt;DefaultIdentitySuiteUser&gt;</c>.
    ///
    /// Useful for subclassing the stock <c>UserManager&lt;TUser&gt;</c> to override methods
    /// such as <c>CreateAsync</c> or <c>AddToRoleAsync</c> while preserving Identity semantics
    /// (password hashing, token generation, events, etc.).
    ///
    /// Example:
    /// <code>
    /// public class SmtpUserManager : UserManager&lt;DefaultIdentitySuiteUser&gt; { ... }
    ///
    /// options.Database.Identity.UserManagerType = typeof(SmtpUserManager);
    /// </code>
    /// </summary>
    public Type UserManagerType { get; set; }

    /// <summary>
    /// Overrides the default Identity <c>SignInManager</c> with a custom implementation.
    /// Must derive from <c>Microsoft.AspNetCore.Identity.SignInManager&lt;DefaultIdentitySuiteUser&gt;</c>.
    ///
    /// Useful for subclassing to add custom sign-in prechecks or post-authentication hooks.
    ///
    /// Example:
    /// <code>
    /// public class SmtpSignInManager : SignInManager&lt;DefaultIdentitySuiteUser&gt; { ... }
    ///
    /// options.Database.Identity.SignInManagerType = typeof(SmtpSignInManager);
    /// </code>
    /// </summary>
    public Type SignInManagerType { get; set; }

    /// <summary>
    /// Overrides the default Identity <c>RoleManager</c> with a custom implementation.
    /// Must derive from <c>Microsoft.AspNetCore.Identity.RoleManager&lt;DefaultIdentitySuiteRole&gt;</c>.
    ///
    /// Example:
    /// <code>
    /// public class SmtpRoleManager : RoleManager&lt;DefaultIdentitySuiteRole&gt; { ... }
    ///
    /// options.Database.Identity.RoleManagerType = typeof(SmtpRoleManager);
    /// </code>
    /// </summary>
    public Type RoleManagerType { get; set; }

    /// <summary>
    /// Overrides the default password hasher with a custom implementation.
    /// Must implement <c>IPasswordHasher&lt;TUser&gt;</c> for the configured <see cref="UserType"/>.
    ///
    /// Example:
    /// <code>
    /// public sealed class MyPasswordHasher : IPasswordHasher&lt;DefaultIdentitySuiteUser&gt;
    /// {
    ///     public string HashPassword(DefaultIdentitySuiteUser user, string password) { ... }
    ///     public PasswordVerificationResult VerifyHashedPassword(DefaultIdentitySuiteUser user,
    ///         string hashedPassword, string providedPassword) { ... }
    /// }
    ///
    /// options.Database.Identity.PasswordHasherType = typeof(MyPasswordHasher);
    /// </code>
    /// </summary>
    public Type PasswordHasherType { get; set; }

    /// <summary>
    /// Assembly name where Identity EF Core migrations reside.
    /// Usually same as the startup assembly.
    /// </summary>
    public string? MigrationsAssembly { get; set; }

    /// <summary>
    /// EF Core model type for user claims. Defaults to <see cref="DefaultIdentitySuiteUserClaim"/>.
    /// </summary>
    public Type UserClaimType { get; set; } = typeof(DefaultIdentitySuiteUserClaim);

    /// <summary>
    /// EF Core model type for user-role assignments. Defaults to <see cref="DefaultIdentitySuiteUserRole"/>.
    /// </summary>
    public Type UserRoleType { get; set; } = typeof(DefaultIdentitySuiteUserRole);

    /// <summary>
    /// EF Core model type for external logins. Defaults to <see cref="DefaultIdentitySuiteUserLogin"/>.
    /// </summary>
    public Type UserLoginType { get; set; } = typeof(DefaultIdentitySuiteUserLogin);

    /// <summary>
    /// EF Core model type for role claims. Defaults to <see cref="DefaultIdentitySuiteRoleClaim"/>.
    /// </summary>
    public Type RoleClaimType { get; set; } = typeof(DefaultIdentitySuiteRoleClaim);

    /// <summary>
    /// EF Core model type for user tokens. Defaults to <see cref="DefaultIdentitySuiteUserToken"/>.
    /// </summary>
    public Type UserTokenType { get; set; } = typeof(DefaultIdentitySuiteUserToken);

    /// <summary>
    /// EF Core model type for passkeys. Defaults to <c>IdentityUserPasskey&lt;Guid&gt;</c>.
    /// </summary>
    public Type UserPasskeyType { get; set; } = typeof(Microsoft.AspNetCore.Identity.IdentityUserPasskey<Guid>);
}
