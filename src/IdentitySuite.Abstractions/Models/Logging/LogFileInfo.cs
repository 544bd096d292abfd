namespace IdentitySuite.Abstractions.Models.Logging;

/// <summary>
/// Describes a single rolling log file discovered in the configured log
/// directory, so the UI can present a friendly date/size table without
/// re-reading the filesystem per page render.
/// </summary>
/// <remarks>
///<para>
///  On-disk naming follows Serilog's rolling convention: a date-stamped
///  primary file, with a suffix of <c>_NNN</c> appended when the file
///  rolls within the same day (size threshold crossed). <c>Date</c> is
///  the day encoded in the name; <c>Suffix</c> is 0 for the primary file
///  and the numeric suffix otherwise.
///</para>
/// </remarks>
public sealed class LogFileInfo
{
    /// <summary>
    /// Day the log file represents, taken from the <c>yyyymmdd</c> portion
    /// of the filename. Combined with <see cref="Suffix"/> this uniquely
    /// identifies a file — e.g. <c>20260524</c> + suffix 2 → the third
    /// file generated that day.
    /// </summary>
    public DateTime Date { get; init; }

    /// <summary>
    /// File size in bytes, taken from the underlying <c>FileInfo</c>.
    /// </summary>
    public long SizeBytes { get; init; }

    /// <summary>
    /// Whether this entry refers to the log file from the current
    /// calendar day.
    /// </summary>
    public bool IsToday { get; set; }

    /// <summary>
    /// Roll-suffix appended after the primary <c>yyyymmdd</c> date when
    /// Serilog rolls the file mid-day (size threshold crossed before
    /// midnight). 0 for the primary file, 1 for the first roll, 2 for
    /// the second roll, and so on.
    /// </summary>
    public int Suffix { get; init; }

    /// <summary>
    /// Human-readable size — B / KB / MB as appropriate.
    /// Computed on access so the file-system enumeration code doesn't have
    /// to allocate strings for every entry at scan time.
    /// </summary>
    public string FormattedSize => SizeBytes switch
    {
        < 1024 => $"{SizeBytes} B",
        < 1024 * 1024 => $"{SizeBytes / 1024.0:F1} KB",
        _ => $"{SizeBytes / (1024.0 * 1024.0):F1} MB"
    };

    /// <summary>
    /// Just the basename of the log file.
    /// </summary>
    public string FileName { get; init; } = string.Empty;

    /// <summary>
    /// Absolute path to the file.
    /// </summary>
    public string FullPath { get; init; } = string.Empty;
}
