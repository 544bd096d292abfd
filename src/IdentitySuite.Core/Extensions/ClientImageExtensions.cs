namespace IdentitySuite.Core.Extensions;

public static class ClientImageExtensions
{
    public static string ToImageUrl(this string fileName)
    {
        return fileName is "IdentitySuite.png" or "IdentitySuite.svg"
            ? "/_content/IdentitySuite/img/IdentitySuite.svg"
            : $"/resources/clients/img/{fileName}";
    }
}
