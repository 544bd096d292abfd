using Microsoft.AspNetCore.Identity;

namespace IdentitySuite.Abstractions.Data.Entities;

/// <summary>
/// Represents an identity
/// </summary>
public class IdentitySuiteUserLogin<TKey> : IdentityUserLogin<TKey>
    where TKey : IEquatable<TKey>
{

}
