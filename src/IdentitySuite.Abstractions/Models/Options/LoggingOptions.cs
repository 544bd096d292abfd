using System.Collections.Generic;
using Serilog.Events;

namespace IdentitySuite.Abstractions.Models.Options;

/// <summary>
/// Configuration options for Serilog logging.
/// Controls what gets logged and at what level for different namespaces.
/// </summary>
public class LoggingOptions
{
    /// <summary>
    /// Default minimum log level for all logs.
    /// Can be overridden for specific namespaces via LevelOverrides.
    /// </summary>
    public LogEventLevel MinimumLevel { get; set; } = LogEventLevel.Information;
    
    /// <summary>
    /// Namespace-specific log level overrides.
    /// Key: Namespace prefix (e.g., "Microsoft.EntityFrameworkCore")
    /// Value: Minimum log level for that namespace
    /// 
    /// Example for debugging EF Core issues:
    /// {
    ///   "Microsoft.EntityFrameworkCore.Database.Command": "Debug",
    ///   "Microsoft.EntityFrameworkCore.Query": "Debug"
    /// }
    /// 
    /// ⚠️ Only enable Debug for specific namespaces, never for all Microsoft.EntityFrameworkCore!
    /// </summary>
    public Dictionary<string, LogEventLevel> LevelOverrides { get; set; } = new();
    
    /// <summary>
    /// Maximum size of each log file in bytes.
    /// Default: 9 MB (9 * 1024 * 1024)
    /// </summary>
    public long FileSizeLimitBytes { get; set; } = 9 * 1024 * 1024;
    
    /// <summary>
    /// Number of log files to retain before deletion.
    /// Default: 10 files
    /// </summary>
    public int RetainedFileCountLimit { get; set; } = 10;
}
