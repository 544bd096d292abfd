using Microsoft.AspNetCore.Identity;

namespace IdentitySuite.Abstractions.Data.Entities;

/// <summary>
/// Represents an authentication token for a user
/// </summary>
public class IdentitySuiteUserToken<TKey> : IdentityUserToken<TKey>
    where TKey : IEquatable<TKey>
{
}
