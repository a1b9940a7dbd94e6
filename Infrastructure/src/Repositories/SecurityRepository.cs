/*
 * Checks new passwords and password age against per-company rules, merging the rules of every
 * company a user belongs to into the strictest set. ValidatePassword and PasswordLifeTimeValid
 * call the Strong* helpers, which each query PasswordConfigs for the given company ids and reduce
 * the rows with Max, Min or Any. GetPasswordConfigAsync reads one company's config and creates a
 * default row when none exists. Reuse and age are judged from PasswordHistories rows, newest first
 * by Id.
 */
using Application.Abstractions;
using Application.Core;
using Domain;
using Domain.Helpers;
using Microsoft.AspNetCore.Identity;
using Microsoft.EntityFrameworkCore;

namespace Infrastructure.Repositories;

internal sealed class SecurityRepository : ISecurityRepository
{
    private readonly IAppDbContext _context;
    private readonly UserManager<ApplicationUser> _userManager;
    /// <summary>
    /// A lifetime of zero means passwords never expire.
    /// </summary>
    private const int DefaultPasswordLifeTime = 0;
    private const int DefaultNumberOfPasswordsBack = 5;
    private const int DefaultLengthOfPassword = 4;
    private const int DefaultNotifyDaysBeforePasswordExpiry = 5;

    public SecurityRepository(IAppDbContext context, UserManager<ApplicationUser> userManager)
    {
        _context = context;
        _userManager = userManager;
    }

    /// <summary>
    /// Two-factor sign-in applies when any company of the user with this login requires it.
    /// </summary>
    public Task<bool> TwoFactorEnabled(string userName)
        => _context.ApplicationUserCompany
            .Where(c => c.ApplicationUser.UserName == userName)
            .AnyAsync(c => c.Company.TwoFactorAuthentication);

    public async Task<bool> PasswordLifeTimeValid(ApplicationUser user)
    {
        var companyIds = user.GetCompanyIds().ToList();
        var lifeTime = await StrongPasswordLifeTime(companyIds);
        // Zero also comes back when no config sets a positive lifetime or the user has no
        // companies, so such users never expire.
        if (lifeTime < 0 || lifeTime == 0)
            return true;
        var createdDate = await _context.PasswordHistories.Where(p => p.ApplicationUserId == user.Id)
            .OrderByDescending(c => c.Id).Select(p => p.CreatedDate).FirstOrDefaultAsync();
        // A user with no history row counts as expired.
        if (createdDate is null)
            return false;
        var dt = createdDate.Value;
        // Only calendar dates count: with a lifetime of 30 and a password set 10 days ago, expiry
        // falls 20 days ahead, so the result is true; on day 30 the dates are equal and it turns
        // false.
        return dt.Date.AddDays(lifeTime) > DateTime.Today;
    }

    public async Task<string?> ValidatePassword(string password, ApplicationUser user)
    {
        var companyIds = user.GetCompanyIds().ToList();

        // Checks run in a fixed order and the first failure returns its code, so a password
        // breaking several rules reports only the earliest.
        if (!user.PasswordIsValid(password, out var validationCollisions))
            return "0x00014a";
        if (await StrongCapitalLetter(companyIds))
            if (!password.Any(char.IsUpper))
                return "0x00007";

        if (await StrongLowerLetter(companyIds))
            if (!password.Any(char.IsLower))
                return "PasswordInvalidLowerLetter";

        var passwordLength = password.Length;
        // The required length is the largest across the user's companies, so with configs of 4 and
        // 8 a 6-character password fails.
        if (passwordLength < await StrongLengthOfPassword(companyIds))
            return "0x00008";
        if (await StrongDigit(companyIds))
            if (!password.Any(char.IsDigit))
                return "0x00009";
        // Any character that is neither a letter nor a digit, whitespace included, satisfies this
        // rule.
        if (await StrongSpecialCharacter(companyIds))
            if (password.All(char.IsLetterOrDigit))
                return "0x00010";

        var number = await StrongNumberOfPasswordsBack(companyIds);

        // Only the newest number hashes are compared; a limit of zero compares none.
        var allPasswordsInBack = await _context.PasswordHistories.Where(p => p.ApplicationUserId == user.Id)
            .OrderByDescending(c => c.Id).Take(number).Select(p => p.Hash).ToListAsync();

        foreach (var oldPassword in allPasswordsInBack)
        {
            // Success and SuccessRehashNeeded both count as a match, so anything but Failed marks
            // the password as reused.
            if (_userManager.PasswordHasher.VerifyHashedPassword(user, oldPassword, password) !=
                PasswordVerificationResult.Failed)
                return "0x00011";
        }

        return null;
    }

    public async Task<PasswordConfig> GetPasswordConfigAsync(Guid companyId)
    {
        var config = await _context.PasswordConfigs.FirstOrDefaultAsync(c => c.CompanyId == companyId);
        if (config is null)
        {
            var newConfig = new PasswordConfig
            {
                CompanyId = companyId,
                CapitalLetter = false,
                LowerLetter = false,
                Digit = false,
                LengthOfPassword = DefaultLengthOfPassword,
                NotifyDaysBeforePasswordExpiry = DefaultNotifyDaysBeforePasswordExpiry,
                NumberOfPasswordsBack = DefaultNumberOfPasswordsBack,
                PasswordLifeTime = DefaultPasswordLifeTime,
                SpecialCharacter = false
            };
            try
            {
                await _context.PasswordConfigs.AddAsync(newConfig);
                await _context.SaveChangesAsync(CancellationToken.None);
                return newConfig;
            }
            catch (DbUpdateException)
            {
                // If saving fails, the config is read again so a row stored meanwhile for the same
                // company is returned; if none is found, the exception is rethrown.
                var existing = await _context.PasswordConfigs.FirstOrDefaultAsync(c => c.CompanyId == companyId);
                if (existing is not null)
                    return existing;
                throw;
            }
        }

        return config;
    }

    public async Task<int> StrongNotifyDaysBeforePasswordExpiry(List<Guid> companyIds)
    {
        // An empty list skips the query; with companies but no configs, MaxAsync yields null and
        // the default still applies.
        if (!companyIds.Any())
            return DefaultNotifyDaysBeforePasswordExpiry;
        var maxNotifyDays =
            await _context.PasswordConfigs.Where(config => companyIds.Contains(config.CompanyId))
                .MaxAsync(c => (int?)c.NotifyDaysBeforePasswordExpiry);
        return maxNotifyDays ?? DefaultNotifyDaysBeforePasswordExpiry;
    }

    public async Task<int> StrongPasswordLifeTime(List<Guid> companyIds)
    {
        if (!companyIds.Any())
            return DefaultPasswordLifeTime;
        // The shortest positive lifetime wins and zeros are skipped, so lifetimes 0, 90 and 30
        // yield 30.
        var minLifeTime =
            await _context.PasswordConfigs.Where(config => companyIds.Contains(config.CompanyId))
                .Where(c => c.PasswordLifeTime > 0)
                .MinAsync(c => (int?)c.PasswordLifeTime);
        return minLifeTime ?? 0;
    }

    public async Task<int> StrongNumberOfPasswordsBack(List<Guid> companyIds)
    {
        if (!companyIds.Any())
            return DefaultNumberOfPasswordsBack;
        // The deepest history wins, so configs of 3 and 10 compare the last 10 passwords.
        var maxPasswordsBack = await _context.PasswordConfigs.Where(config => companyIds.Contains(config.CompanyId))
            .MaxAsync(c => (int?)c.NumberOfPasswordsBack);
        return maxPasswordsBack ?? DefaultNumberOfPasswordsBack;
    }

    public async Task<bool> StrongCapitalLetter(List<Guid> companyIds)
    {
        // An empty list matches no rows, so this and the other boolean rules return false.
        return await _context.PasswordConfigs.Where(config => companyIds.Contains(config.CompanyId))
            .AnyAsync(config => config.CapitalLetter);
    }

    public async Task<bool> StrongLowerLetter(List<Guid> companyIds)
    {
        return await _context.PasswordConfigs.Where(config => companyIds.Contains(config.CompanyId))
            .AnyAsync(config => config.LowerLetter);
    }

    public async Task<int> StrongLengthOfPassword(List<Guid> companyIds)
    {
        if (!companyIds.Any())
            return DefaultLengthOfPassword;
        var maxLength = await _context.PasswordConfigs.Where(config => companyIds.Contains(config.CompanyId))
            .MaxAsync(c => (int?)c.LengthOfPassword);
        return maxLength ?? DefaultLengthOfPassword;
    }

    public async Task<bool> StrongDigit(List<Guid> companyIds)
    {
        return await _context.PasswordConfigs.Where(config => companyIds.Contains(config.CompanyId))
            .AnyAsync(config => config.Digit);
    }

    public async Task<bool> StrongSpecialCharacter(List<Guid> companyIds)
    {
        return await _context.PasswordConfigs.Where(config => companyIds.Contains(config.CompanyId))
            .AnyAsync(config => config.SpecialCharacter);
    }
}
