/*
 * Validates a company's license, tells whether another user may be created, and returns the
 * decrypted license; LicenseErrors holds the shared error strings.
 */
using Domain;

namespace Application.Core.Service;

public interface ILicenseService
{
    Task<ValidateLicenseResult> ValidateLicense(Guid companyId);

    Task<bool> CanCreateUser(Guid companyId);
    
    Task<LicenseXml> GetDecryptedLicense(Guid companyId);
}

public static class LicenseErrors
{
    public const string TheLicenseHasExpired = "The_license_has_expired";
    public const string LicenseInvalidNip = "License_invalid_nip";
    public const string TheSystemDoesNotHaveAnActiveLicense = "The_system_does_not_have_an_active_license";
    /// <summary>
    /// The three user-count errors are codes, not phrases, with a separate one for adding,
    /// activating and importing accounts.
    /// </summary>
    public const string LicenceInvalidUserCountTryingToAddAccount = "0x00023";
    public const string LicenceInvalidUserCountTryingToActivateAccount = "0x00022";
    public const string LicenceInvalidUserCountTryingToAddAccountImport = "0x00024";
}
