/*
 * Immutable result carrying the validation model, token and key; NetworkUnavailable defaults to
 * false.
 */
namespace IdentitySuite.Abstractions.Models;

public sealed record LicenseVerificationOutcome(
    ValidationModel Model,
    string Token,
    string LicenseKey,
    bool NetworkUnavailable = false);
