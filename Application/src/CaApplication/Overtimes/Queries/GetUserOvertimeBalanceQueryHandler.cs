/*
 * Computes one user's overtime balance for the billing period around a given day, in hours or in
 * days depending on the request type. The handler derives the period's start and length from the
 * company's overtime configuration and the user's HR element, reads the matching daily summaries
 * from the in-memory overtime cache, and folds the transferred, pending, historical, collected and
 * received amounts into a single number. A FluentValidation validator requires a user id and a day
 * that DateTime can parse.
 */
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Application.Core.Container;
using Application.Abstractions;
using Application.Core.Exceptions;
using Application.Core.Repositories.Overtimes;
using Application.Core.Solid.Cache;
using Domain.Helpers;
using FluentValidation;
using MediatR;
using Application.DomainExtensions;

namespace Application.CaApplication.Overtimes.Queries;

public class GetUserOvertimeBalanceQueryHandler : IRequestHandler<GetUserOvertimeBalanceQuery, UserOvertimeBalanceBrief>
{
    private readonly ICache _userCache;
    private readonly ICurrentUserService _currentUserService;
    private readonly IOvertimeManager _overtimeManager;
    private readonly ICacheManager _cacheManager;

    public GetUserOvertimeBalanceQueryHandler(ICache userCache, ICurrentUserService currentUserService, IOvertimeManager overtimeManager, ICacheManager cacheManager)
    {
        _userCache = userCache;
        _currentUserService = currentUserService;
        _overtimeManager = overtimeManager;
        _cacheManager = cacheManager;
    }


    public async Task<UserOvertimeBalanceBrief> Handle(GetUserOvertimeBalanceQuery request, CancellationToken cancellationToken)
    {
        // A caller without a company throws instead of returning an empty balance.
        var companyId = _currentUserService.CompanyId ?? throw new SepException("CompanyId is null");

        // The configuration may be missing; its two ids are then passed on as null.
        var overtimeConfig = await _overtimeManager.TryGetOvertimeConfig(companyId);

        var day = request.Day.ToDateTime("yyyy-MM-dd") ?? throw new SepException("Day is null");
        // A day after today is replaced by today, so the period is never looked up in the future.
        day = day > DateTime.Today ? DateTime.Today : day;

        var elementLength = _userCache.Find(request.UserId).GetHrElementLength(companyId, overtimeConfig?.TypeOfBillingPeriodElementId, overtimeConfig?.TypeOfBillingPeriodParentId);
        // Returns the period's first day and, through periodCount, its length in months.
        var startPeriodDate = _overtimeManager.GetStartPeriodDate(request.UserId, companyId, elementLength, day, out var periodCount, false);

        // Exclusive end of the period: a start on the first of a month with periodCount 3 ends on
        // the first day three months later.
        var endPeriodDate = startPeriodDate.AddMonths(periodCount);


        // When the period has not ended yet, or starts on the first of the current month, the
        // upper bound is lifted so every cached summary from the start onward is counted.
        if (endPeriodDate >= DateTime.Today || startPeriodDate == DateTime.Today.GetFirstDayOfMonth())
        {
            endPeriodDate = DateTime.MaxValue;
        }

        double balance = 0;

        // Takes a list snapshot of the cache entries for this user and company within start
        // inclusive and end exclusive.
        var items = _cacheManager.OvertimeCache.GetCache().Where(c =>
                c.Date >= startPeriodDate && c.Date < endPeriodDate && c.UserId == request.UserId && c.CompanyId == companyId).ToList();

        foreach (var summary in items)
        {
            foreach (var overtime in summary.Overtimes)
            {
                // Only one branch runs per request; any other type adds nothing, leaving the
                // balance at zero.
                if (request.Type == GetUserOvertimeBalanceQueryType.WorkHour)
                {
                    // With 2 transferred, 1 to transfer, 0 in history and 1 collected, the day
                    // adds 2 to the balance.
                    var transferred = overtime.WorkedHoursTransferred + overtime.WorkedHoursToTransfer + overtime.WorkedHoursTransferredHistory;
                    var collected = overtime.HoursCollected;

                    balance += transferred - collected;

                    if (overtime.WorkedHoursToTransfer == 0 && overtime.WorkedHoursTransferred == 0)
                    {
                        /* Jeżeli pracownik nie przeniósł ani nie wypracował nadgodzin w danym dniu nie oznacza to
                         * że otrzymał nadgodziny. Przykładowo MO przeniósł wypracowane nadgodziny.
                         */
                        balance += overtime.GetReceivedWorkTime();
                    }
                }
                else if (request.Type == GetUserOvertimeBalanceQueryType.HolidayHour)
                {
                    // Same rule as for work hours, applied to holiday hours.
                    var transferred = overtime.HolidayHoursTransferred + overtime.HolidayHoursToTransfer + overtime.HolidayHoursTransferredHistory;
                    var collected = overtime.HolidayHoursCollected;

                    balance += transferred - collected;

                    // Received holiday time is added only on days where nothing was transferred or
                    // pending.
                    if (overtime.HolidayHoursToTransfer == 0 && overtime.HolidayHoursTransferred == 0)
                    {
                        balance += overtime.GetReceivedHolidays();
                    }
                }
                else if (request.Type == GetUserOvertimeBalanceQueryType.FullDay)
                {
                    // Same rule again, counted in whole days.
                    var transferred = overtime.DaysTransferred + overtime.DaysToTransfer + overtime.DaysTransferredHistory;
                    var collected = overtime.DaysCollected;

                    balance += transferred - collected;

                    if (overtime.DaysToTransfer == 0 && overtime.DaysTransferred == 0)
                    {
                        balance += overtime.GetReceivedDays();
                    }
                }
            }
        }

        // A day balance is returned as it is; an hour balance goes through ToTimeSpan and is
        // returned as total hours.
        return new UserOvertimeBalanceBrief { Balance = request.Type == GetUserOvertimeBalanceQueryType.FullDay ? balance : balance.ToTimeSpan().TotalHours };
    }
}

public class UserOvertimeBalanceBrief
{
    public double Balance { get; set; }
}

public class GetUserOvertimeBalanceQueryValidator : AbstractValidator<GetUserOvertimeBalanceQuery>
{
    public GetUserOvertimeBalanceQueryValidator()
    {
        // NotEmpty rejects null, empty and whitespace-only ids.
        RuleFor(x => x.UserId)
            .NotEmpty().WithMessage("UserId is required");

        // Both rules on Day run, so an empty day reports "Day is required" and "Day is not
        // correct".
        RuleFor(x => x.Day)
            .NotEmpty().WithMessage("Day is required");

        RuleFor(x => x.Day).Must(DayIsCorrect).WithMessage("Day is not correct");
    }

    /// <summary>
    /// Accepts whatever DateTime.TryParse reads in the current culture, which is a looser check
    /// than the fixed "yyyy-MM-dd" format the handler parses with; null gives false.
    /// </summary>
    public bool DayIsCorrect(string day)
    {
        var isValid = DateTime.TryParse(day, out _);
        return isValid;
    }
}
