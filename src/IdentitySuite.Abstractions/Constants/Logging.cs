namespace IdentitySuite.Abstractions.Constants;

/// <summary>
/// Represents the logging related application settings
/// </summary>
public static class Logging
{
    #region Logger

    /// <summary>
    /// Gets the serilog format of log file entries
    /// </summary>
    public const string OutputTemplateFile = "{Timestamp:yyyy-MM-dd HH:mm:ss} [{Level:u3}] {SourceContext:lj}{NewLine}{Message:lj}{NewLine}{Exception:lj}";

    /// <summary>
    /// Gets the serilog format of console entries
    /// </summary>
    public const string OutputTemplateConsole = "{Timestamp:HH:mm:ss} [{Level}] {SourceContext:lj}{NewLine}{Message:lj}{NewLine}{Exception:lj}";

    /// <summary>
    /// Gets the log file
    /// </summary>
    public const string LogFolder = "logs";

    /// <summary>
    /// Gets the log file
    /// </summary>
    public const string LogFilePrefix = "identitysuite-.txt";

    #endregion
}
