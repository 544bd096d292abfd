/*
 * Describes one external login provider by its name, client credentials, order and enabled flag.
 */
namespace IdentitySuite.Abstractions.Models.Options;

public class LoginProvider
{
    public int Order { get; set; }
    public required string Name { get; set; }
    public required string ClientId { get; set; }
    public required string ClientSecret { get; set; }
    public bool Enable { get; set; }

    // override object.Equals
    public override bool Equals(object obj)
    {
        // Equality uses only Name, ClientId and ClientSecret; Order and Enable are ignored, so
        // entries that differ only there compare equal.
        if (obj is not LoginProvider provider)
            return false;

        return Name == provider.Name && ClientSecret == provider.ClientSecret && ClientId == provider.ClientId;
    }

    //override object.GetHashCode
    public override int GetHashCode()
    {
        // Combines the same three fields that Equals compares, so equal providers get equal hash
        // codes.
        return HashCode.Combine(Name, ClientSecret, ClientId);
    }
}
