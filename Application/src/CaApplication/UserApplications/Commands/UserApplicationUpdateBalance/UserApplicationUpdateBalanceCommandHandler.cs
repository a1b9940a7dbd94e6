/*
 * Applies a user's leave application to the owner's HR balance values when the application is new
 * or accepted and has planned work days. Handle loads the application with its used balances and
 * related-balance links, skips the company's configured collect applications, and calls
 * UpdateBalance for the application and then for each distinct related application. UpdateBalance
 * rewrites the matching HR value and, in some cases, records the amount in UsedBalances, so that a
 * later call with plus false adds back exactly what was recorded. All changes are saved once,
 * after which the owner is reloaded, recached and pushed to hub clients.
 */
using System.Globalization;
using Application.Abstractions;
using Application.Controllers.Resources;
using Application.Core;
using Application.Core.Container;
using Application.Core.Exceptions;
using Application.CaApplication.Common.Exceptions;
using Application.DomainExtensions;
using Application.Signalr;
using Domain;
using Domain.Enums;
using Domain.Helpers;
using Domain.HrComponents;
using MediatR;
using Microsoft.EntityFrameworkCore;

namespace Application.CaApplication.UserApplications.Commands.UserApplicationUpdateBalance;

public class UserApplicationUpdateBalanceCommandHandler : IRequestHandler<UserApplicationUpdateBalanceCommand>
{
    private readonly IAppDbContext _context;
    private readonly ICurrentUserService _currentUserService;

    private readonly IApplicationUserRepository _applicationUserRepository;
    private readonly ICache _userCache;
    private readonly IAppHubService _hubService;
    private readonly ICompanyRepository _companyRepository;

    public UserApplicationUpdateBalanceCommandHandler(IAppDbContext context, ICurrentUserService currentUserService,
        IApplicationUserRepository applicationUserRepository, ICache userCache, IAppHubService hubService,
        ICompanyRepository companyRepository)
    {
        _context = context;
        _currentUserService = currentUserService;
        _applicationUserRepository = applicationUserRepository;
        _userCache = userCache;
        _hubService = hubService;
        _companyRepository = companyRepository;
    }

    public async Task Handle(UserApplicationUpdateBalanceCommand request, CancellationToken cancellationToken)
    {
        // The includes are needed later: UsedBalances supplies the amount to restore, and
        // ApplicationRelatedBalances lists the further balances to update.
        var userApplication = await _context.UserApplications
            .Include(x => x.UsedBalances)
            .Include(x=>x.Application)
            .ThenInclude(x=>x.ApplicationRelatedBalances)
            .FirstOrDefaultAsync(x => x.Id == request.UserApplicationId, cancellationToken);
        if (userApplication == null)
        {
            throw new NotFoundException(nameof(UserApplication), request.UserApplicationId);
        }

        // Any other status, or a missing PlannedWorkDays, leaves the balances untouched and
        // nothing is saved.
        if ((userApplication.Status == ApplicationStatus.Nowy ||
             userApplication.Status == ApplicationStatus.Zaakceptowany) &&
            userApplication.PlannedWorkDays != null)
        {
            var companyId = userApplication.CompanyId;
            var config = await _context.CompanyOvertimeConfigurations.Select(x=>new
            {
                x.CompanyId ,
                x.DayCollectApplicationId,
                x.HourCollectApplicationId    ,
                x.HolidayHourCollectApplicationId
            }).FirstOrDefaultAsync(c=>c.CompanyId==companyId, cancellationToken);
            // Accepted gives plus true, which UpdateBalance subtracts from the balance; a new
            // application gives false, which adds back. A definition with AddToVacationBalance
            // reverses this.
            var isPermission = userApplication.Status == ApplicationStatus.Zaakceptowany;
            var day = userApplication.StartDate;
            // A start time marks the planned amount as hours rather than days, which UpdateBalance
            // compares with each definition's TimeRequired.
            var inHours = userApplication.StartTime != null;
            
            // With no configuration row every comparison is false, so the balances are still
            // updated.
            if (!(config?.DayCollectApplicationId == userApplication.ApplicationId ||
                config?.HourCollectApplicationId == userApplication.ApplicationId||
                config?.HolidayHourCollectApplicationId == userApplication.ApplicationId))
            {
                var hrUser = _userCache.FindUser(userApplication.OwnerId);
                // The owner's main balance is read once from the cache, before any update, and the
                // same value goes to every UpdateBalance call; it falls back to 0 when absent or
                // not a number.
                if (!(hrUser?.TryGetHrValue(companyId,userApplication.Application.VacationBalanceId,userApplication.Application.VacationBalanceParentId)).TryGetDouble(out var value))
                {
                    value = 0;
                }
                await UpdateBalance(userApplication, userApplication.ApplicationId, isPermission, day, inHours, value,
                    cancellationToken);
                // Distinct keeps a related application listed twice from being applied twice.
                foreach (var plusApplicationId in userApplication.Application.ApplicationRelatedBalances.Select(x=>x.RelatedApplicationId).Distinct())
                {
                    if (config?.DayCollectApplicationId == plusApplicationId ||
                        config?.HourCollectApplicationId == plusApplicationId||
                        config?.HolidayHourCollectApplicationId == plusApplicationId)
                    {
                        continue;
                    }
                    await UpdateBalance(userApplication, plusApplicationId, isPermission, day, inHours, value,
                        cancellationToken);
                }

                // One save covers every HR value change and every UsedBalances entry added by the
                // calls above.
                await _context.SaveChangesAsync(cancellationToken);


                // The reload comes after the save, so the cache update and the hub push below
                // follow the write.
                var modifiedUser = await _applicationUserRepository.FindByIdAsync(userApplication.OwnerId, true);

                _userCache.UpdateOrCreateUser(modifiedUser);

                await _hubService.UserUpdate(modifiedUser, companyId.ToString(),
                    await _companyRepository.LoadInfoStructureAndContacModule(companyId.ToString()));
            }
        }
    }

    /// <summary>
    /// Changes the HR value for applicationId by the planned amount; plus true subtracts it and
    /// false adds it. Definitions with no balance component are skipped.
    /// </summary>
    private async Task UpdateBalance(UserApplication userApplication, int applicationId, bool plus, DateTime day,
        bool inHours, double userMainBalance, CancellationToken cancellationToken)
    {
        var balance = userApplication.PlannedWorkDays!.Value;
        // FirstAsync throws when no definition with this id exists.
        var applicationDefinition = await _context.Applications.Select(x => new
        {
            x.Id,
            x.Name,
            x.TimeRequired,
            x.VacationBalanceId,
            x.VacationBalanceParentId,
            x.AddToVacationBalance,
            x.DailyWorkingTimeNormElementId,
            x.DailyWorkingTimeNormParentId,
            x.Category.CompanyId
        }).FirstAsync(x => x.Id == applicationId, cancellationToken);
        if (applicationDefinition.VacationBalanceId == null &&
            applicationDefinition.VacationBalanceParentId == null)
        {
            return;
        }

        // Flipping here also changes which branch below records a used balance.
        if (applicationDefinition.AddToVacationBalance)
        {
            plus = !plus;
        }

        // All matching rows for the owner are loaded, then GetActualValues picks the ones valid on
        // the start day and the first is used.
        var hrValues = (await _context.HrComponentUserValue.Include(x => x.HrComponentUser)
            .ThenInclude(c => c.ApplicationUser).Include(x => x.HrComponentUser)
            .ThenInclude(x => x.HrComponentModel)
            .Include(x => x.VirtualValues).Where(c =>
                c.HrComponentUser.ApplicationUserId == userApplication.OwnerId &&
                c.HrComponentUser.HrComponentModelId ==
                applicationDefinition.VacationBalanceId &&
                c.ParentId == applicationDefinition.VacationBalanceParentId).ToListAsync(cancellationToken))
            .GetActualValues(day).FirstOrDefault();

        if (hrValues != null && !string.IsNullOrWhiteSpace(hrValues.Value))
        {
            var decimalHours = default(TimeSpan);
            // Values that don't parse as decimal hours leave the balance as it is and record
            // nothing.
            if (hrValues.Value.TryParseDecimalHours(out decimalHours))
            {
                var balanceArray = decimalHours.TotalHours;
                // Converts the planned amount when its unit differs from the definition's: 2 days
                // with a norm of 8 become 16 hours when TimeRequired, and 16 hours become 2 days
                // otherwise.
                if (inHours != applicationDefinition.TimeRequired)
                {
                    var user = _userCache.FindUser(userApplication.OwnerId);
                    if (!(user?.TryGetHrValue(applicationDefinition.CompanyId, applicationDefinition.DailyWorkingTimeNormElementId, applicationDefinition.DailyWorkingTimeNormParentId)).TryGetDouble(
                            out var value))
                    {
                        // Without a readable daily norm in the cache, 8 is used.
                        value = 8;
                    }

                    balance = applicationDefinition.TimeRequired ? balance * value : balance / value;
                }

                

                //ograniczenie zwiększania balanced jeżeli nie całe przeszło z 0 zasobem
                if(applicationDefinition.Name.ToLower().Contains("żądanie") & plus)
                {
                    // Only for definitions whose name contains that literal and when plus is true:
                    // main 20, current 5, planned 10 gives 15 > 10, so nothing is taken; main 12,
                    // current 5, planned 8 gives 7, not above 8, and 8 > 5, so the amount is
                    // capped at 5.
                    if(userMainBalance-balanceArray>balance)
                    {
                        balance = 0;
                    }else if(balance>balanceArray)
                    {
                        balance = balanceArray;
                    }else if(userMainBalance-balance>balanceArray)
                    {
                        balance=0;
                    }
                    
                }
                
                // When restoring, the amount recorded earlier for this application replaces the
                // planned one, so the addition matches the earlier rounding and unit conversion.
                if (!plus)
                {
                    //oddejmowanie zaokrąglenie zgodnie z zaokrąglenie wcześniejszym
                    var used = userApplication.UsedBalances.FirstOrDefault(x => x.ApplicationId == applicationId);
                    if (used != null)
                    {
                        balance = used.Balance;
                    }
                }

                // With current 40 and amount 16, plus true stores 24 and plus false stores 56.
                var newValue = balanceArray - (plus ? balance : (balance * -1));
                // Invariant culture keeps a dot as the decimal separator, whatever the server's
                // culture.
                hrValues.Value = newValue.ToString(CultureInfo.InvariantCulture);
                hrValues.AddDomainEvent(new HrComponentValueUpdatedEvent(hrValues.HrComponentUser, hrValues,
                    UserApplicationHrValueCommandType.UpdateOld));
                // The record is added with plus true, or whenever AddToVacationBalance is set,
                // even after its flip made plus false.
                if (plus ||applicationDefinition.AddToVacationBalance)
                {
                    userApplication.UsedBalances.Add(new UserApplicationUsedBalance
                    {
                        Balance = balance,
                        ApplicationId = applicationId,
                    });
                }
            }
        }
    }
}
