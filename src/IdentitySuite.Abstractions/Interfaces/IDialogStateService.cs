/*
 * Tracks per username whether the free-license dialog was shown; initialization takes a validation
 * service.
 */
namespace IdentitySuite.Abstractions.Interfaces;

using IdentitySuite.Abstractions.Models;

public interface IDialogStateService
{
    Task<ValidationInfo?> InitializeAsync(IValidationService validationService);
    bool ShouldShowFreeLicenseDialog(string username);
    void MarkFreeLicenseDialogAsShown(string username);
    void ResetForUser(string username);
}
