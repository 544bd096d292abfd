using System.Text.Json;
using System.Text.Json.Serialization;

namespace IdentitySuite.Core.Helpers;

public static class Helper
{
    /// <summary>
    /// JSON settings of the stored audit details: camel-case names, read case-insensitively, nulls left out.
    /// </summary>
    public static readonly JsonSerializerOptions JsonOptions = new(JsonSerializerDefaults.Web)
    {
        DefaultIgnoreCondition = JsonIgnoreCondition.WhenWritingNull
    };
}
