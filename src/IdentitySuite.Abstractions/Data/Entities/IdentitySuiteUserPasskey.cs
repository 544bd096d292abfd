using Microsoft.AspNetCore.Identity;

namespace IdentitySuite.Abstractions.Data.Entities;

/// <summary>
/// Represents a FIDO2 PassKey, also called a WebAuthn credential
/// </summary>
public class IdentitySuiteUserPasskey<TKey> : IdentityUserPasskey<TKey>
    where TKey : IEquatable<TKey>
{

}
