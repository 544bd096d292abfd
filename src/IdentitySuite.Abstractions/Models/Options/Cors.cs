/*
 * Holds CORS settings as plain lists and values; AllowedOrigins alone may be null, while the
 * method, header and exposed-header lists start empty.
 */
using System.Collections.Generic;

namespace IdentitySuite.Abstractions.Models.Options;

public class Cors
{
    public List<string>? AllowedOrigins { get; set; }
    public List<string> AllowedMethods { get; set; } = [];
    public List<string> AllowedHeaders { get; set; } = [];
    public List<string> ExposedHeaders { get; set; } = [];
    public bool AllowCredentials { get; set; }
    public int PreflightMaxAge { get; set; }
}
