namespace IdentitySuite.Abstractions.Models.Metrics;

/// <summary>
/// Statistics of one rate-limit policy over a reporting period.
/// </summary>
public class PolicyStatistics
{
    public string PolicyName { get; set; } = string.Empty;
    public long TotalRequests { get; set; }
    public long DeniedRequests { get; set; }
    public double DenialRate => TotalRequests > 0 ? (double)DeniedRequests / TotalRequests * 100.0 : 0.0;
    public long UniqueClients { get; set; }
    public double AverageAcquisitionTimeMs { get; set; }
}
