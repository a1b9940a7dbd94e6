/*
 * Enforces a per-company second verification step before a user may use the Cloud or Payroll
 * module. Access is granted by an active GuardToken row for that user, company and module.
 * EnsureHasAccess checks for such a row, but skips the check when the company has the module's
 * guard turned off or the user name is "admin". Code-based guard types need SendVerificationCode
 * first, which stores an inactive token holding a random code and delivers that code; Authenticate
 * with the same code then marks the token active. The Password type instead checks the account
 * password and inserts an already active token, and Logout deletes the tokens again.
 */
using System;
using System.Linq;
using System.Security.Cryptography;
using System.Threading.Tasks;
using Application.Abstractions;
using Application.Core.Repositories;
using Application.Core.Solid.Guards;
using Application.Core.Solid.Guards.Exceptions;
using Domain;
using Domain.Enums;
using Microsoft.AspNetCore.Identity;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Options;
    
namespace Infrastructure.Security;

internal sealed class Guard : IGuard
{
    private readonly IAppDbContext _context;
    private readonly UserManager<ApplicationUser> _userManager;
    private readonly INotificationService _notificationService;
    /// <summary>
    /// Only ProductName is read from these settings, to prefix the SMS text.
    /// </summary>
    private readonly ErpSystemSettings _erpSystemSettings;

    public Guard(IAppDbContext context, UserManager<ApplicationUser> userManager, INotificationService notificationService, IOptions<ErpSystemSettings> erpSystemSettings)
    {
        _context = context;
        _userManager = userManager;
        _notificationService = notificationService;
        _erpSystemSettings = erpSystemSettings.Value;
    }

    private async Task ValidateUserPassword(string password, string userId)
    {
        // FindAsync looks the user up by primary key, and the result goes straight to
        // CheckPasswordAsync.
        var user = await _context.Users.FindAsync(userId);
        var result = await _userManager.CheckPasswordAsync(user, password);

        if (!result)
            throw new GuardInvalidUserPasswordException();
    }

    private async Task<bool> IsAdmin(string userId)
    {
        var userName = await _context.Users
            .Where(u => u.Id == userId)
            .Select(u => u.UserName)
            .FirstAsync();

        // An admin is recognised only by the exact user name "admin", compared in memory with
        // ordinal string equality. FirstAsync throws when no user has this id.
        return userName == "admin";
    }

    private async Task<GuardConfigurationDto> GetConfiguration(Guid companyId)
    {
        // FirstAsync throws when no company has this id, so every public method fails for an
        // unknown company before doing any other work.
        var settingsData = await _context.Companies
            .Where(c => c.Id == companyId)
            .Select(c => new GuardConfigurationDto
                         {
                             GuardType = c.GuardType,
                             GuardForCloudModuleEnabled = c.GuardForCloudModuleEnabled,
                             GuardForPayrollModuleEnabled = c.GuardForPayrollModuleEnabled
                         })
            .FirstAsync();

        return settingsData;
    }

    /// <summary>
    /// Token holds the verification code, which is null in the password flow. Changes are saved at
    /// once so later queries see the new row.
    /// </summary>
    private async Task CreateToken(Module module, string userId, Guid companyId, bool active, string? code = null)
    {
        var token = new GuardToken(module, userId, companyId)
                    {
                        Active = active,
                        Token = code
                    };

        await _context.GuardTokens.AddAsync(token);
        await _context.SaveChangesAsync();
    }

    private async Task ActivateToken(string code, string userId)
    {
        // Only inactive rows match, so a code that has already been used cannot be activated a
        // second time. The match uses code and user only, and the first matching row is the one
        // activated.
        var token = await _context.GuardTokens.Where(c => !c.Active)
            .FirstOrDefaultAsync(g
                => g.Token == code
                && g.UserId == userId);

        if (token is null)
        {
            throw new GuardInvalidCodeException();
        }

        token.Active = true;
        await _context.SaveChangesAsync();
    }

    public async Task EnsureHasAccess(Module module, string userId, Guid companyId)
    {
        var settingsData = await GetConfiguration(companyId);

        switch (module)
        {
            // The `when` cases come first so that a module whose guard is disabled returns before
            // it reaches the shared token check below. Moving them later would make them
            // unreachable.
            case Module.Cloud when !settingsData.GuardForCloudModuleEnabled:
                return;
            case Module.Payroll when !settingsData.GuardForPayrollModuleEnabled:
                return;
            case Module.Cloud:
            case Module.Payroll:
                if (await IsAdmin(userId))
                    return;

                // Any active token for the same user, company and module is enough. In this class
                // tokens are removed only by Logout.
                if (!await _context.GuardTokens.AnyAsync(g => g.UserId == userId && g.CompanyId == companyId && g.Module == module && g.Active))
                {
                    throw new GuardAccessException();
                }

                break;
            default:
                throw new ArgumentOutOfRangeException(nameof(module), module, null);
        }
    }

    public async Task Authenticate(string code, Module module, string userId, Guid companyId)
    {
        // GuardType is read again when this runs, so a company whose type changed after the code
        // was sent is handled under the new type.
        var type = (await GetConfiguration(companyId)).GuardType;

        switch (type)
        {
            case GuardType.Password:
                // ValidateUserPassword throws on a mismatch, so the active token is created only
                // after the password check passes.
                await ValidateUserPassword(code, userId);
                await CreateToken(module, userId, companyId, true);
                break;

            case GuardType.Sms:
            case GuardType.Email:
            case GuardType.EmailSms:
            case GuardType.BothWithoutFallback:
                await ActivateToken(code, userId);
                break;

            default:
                throw new ArgumentOutOfRangeException();
        }
    }

    public async Task Logout(string userId, Guid companyId)
    {
        var tokens = await _context.GuardTokens
            .Where(c => c.UserId == userId && c.CompanyId == companyId)
            .ToListAsync();

        // Returning early skips SaveChangesAsync when there is nothing to delete.
        if (tokens.Count == 0)
            return;

        // Removes the tokens for every module of this company together.
        _context.GuardTokens.RemoveRange(tokens);
        await _context.SaveChangesAsync();
    }

    public async Task SendVerificationCode(Module module, string userId, Guid companyId)
    {
        var code = GenerateRandomCode();
        var settingsData = await GetConfiguration(companyId);

        // The token is stored before the contact details are read and before sending, so an
        // inactive token remains even when delivery throws below.
        await CreateToken(module, userId, companyId, false, code);
        var applicationUser = await _context.ApplicationUserCompany
            .Where(u => u.CompanyId == companyId && u.ApplicationUserId == userId)
            .Select(u => new
                         {
                             u.PhoneNumber,
                             u.Email,
                         })
            .FirstAsync();

        // Only the SMS paths use this Polish message text; the mail paths pass the raw code to
        // SendGuardMailNotification.
        var message = $"[{_erpSystemSettings.ProductName}] Twój kod weryfikacyjny: {code}";

        switch (settingsData.GuardType)
        {
            case GuardType.Sms:
            {
                if (applicationUser.PhoneNumber is null)
                    throw new GuardInvalidUserPhoneNumberException();

                var success = await _notificationService.SendSms(companyId, userId, message, applicationUser.PhoneNumber);
                if (success == false)
                    throw new GuardInvalidUserPhoneNumberException();
            }
                break;

            // SMS is tried first and a success breaks out. Otherwise email is tried, and its
            // outcome is reported through a GuardException message, so the caller receives an
            // exception even when the mail was delivered.
            case GuardType.BothWithoutFallback:
            {
                if (applicationUser.PhoneNumber is not null)
                {
                    var success = await _notificationService.SendSms(companyId, userId, message, applicationUser.PhoneNumber);
                    if (success)
                        break;
                }

                if (applicationUser.Email is not null)
                {
                    var success = await _notificationService.SendGuardMailNotification(applicationUser.Email, code, companyId);
                    if (!success)
                        throw new GuardException("failed_sms_failed_email");
                    throw new GuardException("failed_sms_successful_email");
                }

                throw new GuardException("failed_sms_failed_email");
            }
            case GuardType.Email:
                if (applicationUser.Email is null)
                    throw new GuardInvalidUserEmailException();

                var mailSent = await _notificationService.SendGuardMailNotification(applicationUser.Email, code, companyId);
                if (mailSent == false)
                    throw new GuardInvalidUserEmailException();
                break;

            // This works the other way round from BothWithoutFallback: email first, with a break
            // on success. Then SMS, whose outcome is reported through the GuardException message.
            case GuardType.EmailSms:

                if (applicationUser.Email is not null)
                {
                    var success = await _notificationService.SendGuardMailNotification(applicationUser.Email, code, companyId);
                    if (success)
                        break;
                }

                if (applicationUser.PhoneNumber is not null)
                {
                    var success = await _notificationService.SendSms(companyId, userId, message, applicationUser.PhoneNumber);
                    if (!success)
                        throw new GuardException("failed_sms_failed_email");
                    throw new GuardException("successful_sms_failed_email");
                }

                throw new GuardException("failed_sms_failed_email");
            // The Password type has no code to deliver, so it is rejected here together with any
            // unknown value.
            case GuardType.Password:
            default:
                throw new ArgumentOutOfRangeException();
        }
    }

    private string GenerateRandomCode()
    {
        const string chars = "abcdefghijklmnopqrstuvwxyz0123456789"; 

        // Repeat supplies the alphabet six times and Select draws one character from each copy
        // using RandomNumberGenerator.GetInt32(36). That gives 36^6 = 2,176,782,336 possible
        // lowercase alphanumeric codes.
        return new string(Enumerable.Repeat(chars, 6)
                                    .Select(s => s[RandomNumberGenerator.GetInt32(s.Length)])
                                    .ToArray());
    }
}
