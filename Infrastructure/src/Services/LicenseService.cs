/*
 * Checks a company's license, which is stored as an encrypted file in the database and decrypted
 * through LicenseHelper. Validation tests the license's expiry and the company's Nip, and user
 * creation is checked against a user limit. All three methods query for the company's first active
 * license, and each treats a missing license or a null file as having no license. User counts come
 * from the injected cache rather than from the database.
 */
using System.Linq;
using System.Threading.Tasks;
using Application.Abstractions;
using Application.Core.Container;
using Application.Core.Service;
using Domain.Helpers;
using Microsoft.EntityFrameworkCore;

namespace Infrastructure.Services;

internal sealed class LicenseService : ILicenseService
{
    private IAppDbContext _dbContext;
    private ICache _userCache;

    public LicenseService(IAppDbContext dbContext, ICache userCache)
    {
        _dbContext = dbContext;
        _userCache = userCache;
    }

    public async Task<ValidateLicenseResult> ValidateLicense(System.Guid companyId)
    {
        // Only the file and the company's Nip are projected. If several active licenses exist,
        // FirstOrDefaultAsync takes whichever row comes first, since no ordering is applied.
        var license = await _dbContext.Licenses.Where(c => c.CompanyId == companyId && c.IsActive)
            .Select(c => new
            {
                c.File,
                CompanyNip = c.Company.Nip
            }).FirstOrDefaultAsync();

        if (license?.File is null)
            return new ValidateLicenseResult("The_system_does_not_have_an_active_license");

        var licenseXml = LicenseHelper.DecryptAndDeserialize(license.File);

        // Expiry is checked before the Nip, so a license that is both expired and mismatched
        // reports expiry. Failure results carry a message key rather than a license.
        if (!licenseXml.IsValidExpireDate())
            return new ValidateLicenseResult("The_license_has_expired");

        if (!licenseXml.IsValidNip(license.CompanyNip))
            return new ValidateLicenseResult("License_invalid_nip");

        return new ValidateLicenseResult(licenseXml);
    }

    public async Task<Domain.LicenseXml?> GetDecryptedLicense(System.Guid companyId)
    {
        var license = await _dbContext.Licenses.Where(c => c.CompanyId == companyId && c.IsActive)
            .Select(c => new
            {
                c.File
            }).FirstOrDefaultAsync();

        if (license?.File is null)
            return null;

        return LicenseHelper.DecryptAndDeserialize(license.File);
    }

    public async Task<bool> CanCreateUser(System.Guid companyId)
    {
        var license = await _dbContext.Licenses.Where(c => c.CompanyId == companyId && c.IsActive)
            .Select(c => new
            {
                c.File,
            }).FirstOrDefaultAsync();

        if (license?.File is null)
            return false;
        
        var licenseXml = LicenseHelper.DecryptAndDeserialize(license.File);
        // When the license does not enforce a counter, a user can be created without counting
        // existing users.
        if (!licenseXml.CheckCounter)
            return true;
        
        // Existing users are counted from the cache with these fixed arguments, and the license
        // itself decides whether that count leaves room for another.
        var usersCount = _userCache.GetShortUsers(companyId, null, true, false).Count();
        return licenseXml.CanCreateUser(usersCount);
    }
}
