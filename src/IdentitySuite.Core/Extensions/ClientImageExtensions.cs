/*
 * Maps the two default logo file names to ApplicationBase.DefaultLogo and any other name to a path
 * under the client image folder.
 */
using IdentitySuite.Abstractions.Constants;

namespace IdentitySuite.Core.Extensions;

public static class ClientImageExtensions
{
    public static string ToImageUrl(this string fileName)
    {
        return fileName is ApplicationBase.DefaultLogoFileNamePng or ApplicationBase.DefaultLogoFileNameSvg
            ? ApplicationBase.DefaultLogo
            : $"/{ApplicationBase.DefaultClientImgPath}/{fileName}";
    }
}
