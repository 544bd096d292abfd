using NetEscapades.AspNetCore.SecurityHeaders;

using System.Web;

namespace IdentitySuite.Abstractions.Models.Options;

/// <summary>
/// Model that contains different type of Security Headers configurations using DTO.
/// Provides a strongly-typed configuration model for security HTTP headers middleware.
/// Contains all security header configuration parameters.
/// </summary>
public class RootSecurityHeader
{
    public SecurityHeader SecurityHeader { get; set; } = new SecurityHeader();
}
public class SecurityHeader
{
    /// <summary>
    /// Content Security Policy (CSP) directives for form submissions.
    /// </summary>
    public List<string>? FormSrcUris { get; set; }

    /// <summary>
    /// Content Security Policy (CSP) directives for font loading.
    /// </summary>  
    public List<string>? FontSrcUris { get; set; }

    /// <summary>
    /// Content Security Policy (CSP) directives for stylesheet loading.
    /// </summary>
    public List<string>? StyleSrcUris { get; set; }
    /// <summary>
    /// Content Security Policy (CSP) directives for script execution.
    /// </summary>    
    public List<string>? ScriptSrcUris { get; set; }
}
