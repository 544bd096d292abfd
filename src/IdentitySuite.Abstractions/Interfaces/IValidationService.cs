using IdentitySuite.Abstractions.Models;

namespace IdentitySuite.Abstractions.Interfaces;

public interface IValidationService
{
    Task<bool> ValidateClientAsync(string clientId, string sessionId);
    Task<bool> ValidateUserAsync(string userId, string sessionId);
    Task<ValidationInfo?> GetValidationAsync();

    /// <summary>
    /// Verifies a stored license key.
    /// </summary>
    Task<LicenseVerificationOutcome> CheckValidationAsync(string key);

    /// <summary>
    /// Verifies an offline activation token before the admin confirms it.
    /// Pass through ConfirmActivationAsync to persist the pair.
    /// </summary>
    Task<LicenseVerificationOutcome> ValidateOfflineTokenAsync(string token);

    /// <summary>
    /// Persists a (license_key, validation_token) pair that was received via
    /// out-of-band activation (email / support flow).
    /// </summary>
    /// <param name="licenseKey">License key shown on the dashboard and embedded in the token under <c>lk</c>.</param>
    /// <param name="token">Signed message produced by the activation flow.</param>
    /// <returns>The saved validation on success; <c>null</c> if the token does not verify.</returns>
    Task<ValidationModel?> ConfirmActivationAsync(string licenseKey, string token);

    /// <summary>
    /// Computes the deterministic OS-level fingerprint for this machine/user.
    /// </summary>
    string GetEnvironmentFingerprint();

    Task RemoveSessionAsync(string sessionId);

    Task RevalidateOnlineIfDueAsync();

    Task InvalidateLocalTokenAsync();
}
