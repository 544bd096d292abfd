namespace IdentitySuite.Abstractions.Constants;

/// <summary>
/// Represents the license used in Syncfusion components
/// </summary>
/// <remarks>
/// Syncfusion license can be imported from disk, and then use like below. 
/// <code>SyncfusionLicenseProvider.RegisterLicense(new StreamReader("D:\\Syncfusion\\syncfusion.key").ReadToEnd());</code>
/// </remarks>
public static class ApplicationLicensing
{
    #region Syncfusion

    /// <summary>
    /// Gets the syncfusion license key
    /// </summary>
    public const string SyncfusionLicenseKey = "YOUR_SYNCFUSION_LICENSE_KEY";

    #endregion
}
