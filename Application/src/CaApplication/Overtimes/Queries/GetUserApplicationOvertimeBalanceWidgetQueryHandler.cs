/*
 * Builds an overtime balance widget for one user over the billing period that contains today. The
 * handler resolves the company and user, asks the repository for the period's dates, loads the
 * user's details, then an extended overtime report and the company's night-hours window, and turns
 * them into formatted strings. The widget class holds those strings, each starting at zero, so the
 * early returns still give a complete widget. Its titles are translated on every read from fixed
 * keys, using the settings and language it was created with.
 */
using Application.Abstractions;
using Application.Controllers.Resources;
using Application.Core;
using Application.Core.Container;
using Application.Core.Exceptions;
using Application.Core.Solid;
using Application.Core.Solid.NightHours;
using Application.DomainExtensions;
using AutoMapper;
using Domain;
using Domain.Abstractions;
using Domain.Helpers;
using FluentValidation;
using MediatR;
using Microsoft.Extensions.Options;
using static Domain.Helpers.StaticTranslations;

namespace Application.CaApplication.Overtimes.Queries;

public sealed class GetUserApplicationOvertimeBalanceWidgetQueryHandler : IRequestHandler<GetUserApplicationOvertimeBalanceWidgetQuery, UserApplicationOvertimeBalanceWidget>
{
    readonly IUserApplicationOvertimeService _userApplicationOvertimeService;
    readonly IApplicationUserRepository _applicationUserRepository;
    readonly INightHoursManager _nightHoursManager;
    readonly IOptions<ErpSystemSettings> _erpSystemSettings;
    readonly IUserRepository _userRepository;
    readonly ICurrentUserService _currentUserService;

    public GetUserApplicationOvertimeBalanceWidgetQueryHandler(IUserApplicationOvertimeService userApplicationOvertimeService, IApplicationUserRepository applicationUserRepository, INightHoursManager nightHoursManager, IOptions<ErpSystemSettings> erpSystemSettings, IUserRepository userRepository, ICurrentUserService currentUserService)
    {
        _userApplicationOvertimeService = userApplicationOvertimeService;
        _applicationUserRepository = applicationUserRepository;
        _nightHoursManager = nightHoursManager;
        _erpSystemSettings = erpSystemSettings;
        _userRepository = userRepository;
        _currentUserService = currentUserService;
    }


    public async Task<UserApplicationOvertimeBalanceWidget> Handle(GetUserApplicationOvertimeBalanceWidgetQuery request, CancellationToken cancellationToken)
    {
        var companyId = _currentUserService.GetCompanyIdOrThrow();
        // A missing or blank UserId in the request falls back to the caller's own id.
        var userId = string.IsNullOrWhiteSpace(request.UserId) ? _currentUserService.UserId : request.UserId;
        var settings = _erpSystemSettings.Value;

        // Computed from today's date, so the widget always describes the current period; a null
        // range means there is no period.
        var range = _applicationUserRepository.CalculateBillingPeriodDates(companyId, userId!, DateTime.Today.ToDateOnly());
        var userDetails = _userRepository.GetUserDetails(userId, companyId);
        // Missing details throw before the range is checked, so an unknown user fails even when
        // there is no period.
        if (userDetails == null)
        {
            throw new SepException("User details not found");
        }

        // Without a period the widget keeps its zero values and carries only the user details.
        if (range == null)
        {
            return new UserApplicationOvertimeBalanceWidget(settings, request.Language)
            {
                UserDetails = userDetails
            };
        }

        var (dateFrom, dateTo) = range.Value;

        // The report and the night-hours window are awaited one after the other; the window is
        // loaded even when the report turns out to be null.
        var brief = await _userApplicationOvertimeService.GetOvertimeBetweenDatesExtendedReport(companyId, dateFrom, dateTo, userId, cancellationToken);
        var nightHoursConfig = await _nightHoursManager.GetNightHoursConfiguration(companyId, cancellationToken);

        if (brief == null)
        {
            return new UserApplicationOvertimeBalanceWidget(settings, request.Language)
            {
                UserDetails = userDetails
            };
        }

        // The schedule total adds the time from ordinary and from holiday applications, so 120
        // hours plus 8 hours gives 128 hours.
        var scheduleHours = brief.TotalTimeFromUserApplication + brief.TotalTimeFromHolidayUserApplication;
        // Adds the night part of every balance's application, measured against the configured
        // night window. Each application must have both a start and an end time here, since .Value
        // on a null one throws.
        var nightHours = brief.Balances.Aggregate(TimeSpan.Zero, (current, balance) => current +
            NightHours.Calculate(balance.UserApplication.StartTime!.Value, balance.UserApplication.EndTime!.Value, nightHoursConfig.Start, nightHoursConfig.End));

        // DaysToCollect is the plain day count as text; the time values go through ToShortTime.
        return new UserApplicationOvertimeBalanceWidget(settings, request.Language)
        {
            UserDetails = userDetails,
            DaysToCollect = brief.DaysFromUserApplication.ToString(),
            OvertimeToCollectByWorker = brief.TotalTimeToCollectByOwner.ToShortTime(),
            ScheduleTotal = scheduleHours.ToShortTime(),
            TotalNightHours = nightHours.ToShortTime(),
            TotalWorkHours = brief.TotalTimeFromUserApplication.ToShortTime(),
            WeekendHourBalance = brief.TotalTimeFromHolidayUserApplication.ToShortTime()
        };
    }
}

/// <summary>
/// String-only view of the balance, ready for display; the handler fills the values after
/// construction.
/// </summary>
public class UserApplicationOvertimeBalanceWidget
{
    readonly ErpSystemSettings _systemSettings;
    readonly string _language;

    /// <summary>
    /// Shown for every time value the handler does not set.
    /// </summary>
    private const string TimeSpanZero = "00:00";

    /// <summary>
    /// The language defaults to "pl" when the caller passes none.
    /// </summary>
    public UserApplicationOvertimeBalanceWidget(ErpSystemSettings systemSettings, string language = "pl")
    {
        _systemSettings = systemSettings;
        _language = language;
        ScheduleTotal = TimeSpanZero;
        TotalWorkHours = TimeSpanZero;
        TotalNightHours = TimeSpanZero;
        WeekendHourBalance = TimeSpanZero;
        OvertimeToCollectByWorker = TimeSpanZero;
        DaysToCollect = "0";
    }

    /// <summary>
    /// Set by the handler on every path it returns from, hence the null-forgiving default.
    /// </summary>
    public UserDetails UserDetails { get; set; } = null!;

    public string ScheduleTotal { get; set; }
    public string TotalWorkHours { get; set; }
    public string TotalNightHours { get; set; }
    public string WeekendHourBalance { get; set; }
    public string OvertimeToCollectByWorker { get; set; }
    public string DaysToCollect { get; set; }

    /// <summary>
    /// Computed on each read rather than stored, from the settings and language captured in the
    /// constructor.
    /// </summary>
    public string ScheduleTotalTitle => Translate(Keys.WorkingTimeStandard, _systemSettings, _language);
    public string TotalWorkHoursTitle => Translate(Keys.HoursWorked, _systemSettings, _language);
    public string WeekendHourBalanceTitle => Translate(Keys.BalanceOvertimeFromHolidays, _systemSettings, _language);
    public string OvertimeToCollectByWorkerTitle => Translate(Keys.OvertimeFromWorkedDays, _systemSettings, _language);
    public string DaysToCollectTitle => Translate(Keys.DaysToCollect, _systemSettings, _language);
}
