/*
 * Builds the data for a saved report: it loads the report's column items for the current user's
 * company, turns each item into a column definition, and then produces one dictionary row per
 * distinct combination of values for each user the report may show. Columns with negative ids are
 * built-in fields from the column helper, and positive ids are HR components. When any application
 * column is present, rows come from the users' applications (and optionally their delegation
 * trips). Otherwise rows come from the date ranges of the users' HR component values, repeated for
 * each value index. Rows are kept only when a value was found, and duplicate hashes are dropped
 * across all users.
 */
using System.Globalization;
using Application.Abstractions;
using Application.Core;
using Application.Core.Container;
using Application.Core.Solid.Cache;
using Application.CaApplication.Common.Exceptions;
using Application.CaApplication.Reports.Common;
using Application.CaApplication.Shared;
using Application.DomainExtensions;
using Application.Extensions;
using Domain;
using Domain.Abstractions;
using Domain.Enums;
using Domain.Helpers;
using Domain.Hr;
using MediatR;
using Microsoft.EntityFrameworkCore;

namespace Application.CaApplication.Reports.Queries.GetReportData;

/// <summary>
/// Handles the report data query with a single pass in Handle. The database context, caches and
/// MediatR sender are used only inside that call, and the instance fields below hold no per-request
/// state.
/// </summary>
public class GetReportDataQueryHandler : IRequestHandler<GetReportDataQuery, GetReportDataViewModel>
{
    private readonly IAppDbContext _context;
    private readonly ICurrentUserService _currentUserService;
    private readonly ICacheManager _cacheManager;
    private readonly ICache _cache;
    private readonly ISender _sender;
    /// <summary>
    /// Culture used to parse formatted HR values back into numbers, so that "1,5" parses as 1.5
    /// rather than failing or being read with the invariant culture.
    /// </summary>
    private readonly CultureInfo _cultureInfo = new ("pl-PL");
    /// <summary>
    /// Source of the built-in column definitions (negative ids). These are matched against report
    /// items both to detect application columns and to give captions and value types.
    /// </summary>
    private readonly ReportColumnHelper _reportColumnHelper = new ();

    public GetReportDataQueryHandler(IAppDbContext context,
        ICurrentUserService currentUserService,
        ICache userCache, ICacheManager cacheManager, ICache cache, IUserRepository userRepository, IRepositoryWrapper repository, ISender sender)
    {
        _context = context;
        _currentUserService = currentUserService;
        _cacheManager = cacheManager;
        _cache = cache;
        _sender = sender;
    }

    public async Task<GetReportDataViewModel> Handle(GetReportDataQuery request, CancellationToken cancellationToken)
    {
        // Assumes the current user has a company selected; a null CompanyId makes .Value throw
        // before any query runs.
        var companyId = _currentUserService.CompanyId!.Value;

        // Company-level settings are read once here; the configured position component
        // (StanowiskoId / StanowiskoParentId) feeds the -4 column for every user.
        var managerData = await _context.Companies
            .Select(c => new { c.Id, c.StanowiskoId, c.StanowiskoParentId }).FirstOrDefaultAsync(c => c.Id == companyId, cancellationToken);
        // The report is filtered by company first, so an id that belongs to another company gives
        // the same NotFoundException as an id that does not exist.
        var report = await _context.Reports.Where(x => x.CompanyId == companyId)
            .Select(x => new
            {
                Id = x.Id,
                Name = x.Name,
                Feature = x.Feature,
                Origin = x.Origin,
                Type = x.Type,
                SummaryType = x.SummaryType,
                UserFilter = x.UserFilter,
                Accesses = x.Accesses.ToList(),
                AccessGroups =  x.AccessGroups.Select(g=>g.GroupId).ToList(),
                Items = x.Items.Select(i => new
                {
                    HrComponentId = i.HrComponentId,
                    HrComponentParentId = i.HrComponentParentId,
                    Hidden = i.Hidden,
                    GroupIndex = i.GroupIndex,
                    ChartValue = i.ChartValue,
                    Type = i.Type
                }).ToList()
            }).FirstOrDefaultAsync(x => x.Id == request.ReportId, cancellationToken);

        if (report is null)
            throw new NotFoundException(nameof(report), request.ReportId);

        // Only positive item ids refer to HR components; negative ids are built-in columns and are
        // left out of the component lookup.
        var hrComponentIds = report.Items.Where(x => x.HrComponentId > 0).Select(x => x.HrComponentId);
        var applicationColumnIds = _reportColumnHelper.ApplicationColumns.Select(x => x.Id);
        // Loads the formatting definition of every HR component the report uses, limited to this
        // company. Missing ids simply produce no entry and fall back to text columns later.
        var hReComponentModels = await _context.HrComponents.Where(x => x.CompanyId == companyId && hrComponentIds.Contains(x.Id)).Select(x => new HrComponentValueFormatDefinitionDto(x.Id, x.Name, x.ValueType, x.Multivalue, x.Procent, x.DecimalPipe, x.SumMultivalueAmounts, x.PresentHoursAndMinutes, x.Currency)).AsNoTracking().ToListAsync(cancellationToken: cancellationToken);
        // A single application column switches the whole report into application mode, which
        // changes both the row source and the number of passes below.
        var hasApplicationColumns = report.Items.Any(x => applicationColumnIds.Contains(x.HrComponentId));
        // Sets the last value index to iterate over in HR mode. For example, a largest stored
        // ValueIndex of 2 gives three passes (0, 1, 2). An empty table gives 0, and application
        // mode always uses one pass.
        var indexHrValues = hasApplicationColumns ? 0 : await _context.HrComponentUserValue.MaxAsync(x => (int?)x.ValueIndex, cancellationToken) ?? 0;
        // Both bounds are optional. A null start or end leaves that side of the range open in the
        // application query and in the HR entry check.
        var filterStartDate =  request.StartDate.ToDateTime("yyyy-MM-dd");
        var filterEndDate = request.EndDate.ToDateTime("yyyy-MM-dd");

        // When the -40 column is present, a delegation application with trips gives one row per
        // trip instead of one row per application.
        var showDelegationAppSummaryInfomation = report.Items.Any(x => x.HrComponentId == -40);
        
        List<GetReportDataUserApplicationBrief> applications = new();
        if (hasApplicationColumns)
        {
            // Only applications from active categories of this company are included, and the
            // category named in the literal is left out.
            var applicationDefinitionsQueryable = _context.Applications
                .Where(x => x.Category!.Active && x.Category.Name != "Wydarzenie z ERP" && x.Category.CompanyId == companyId);
            var delegationColumnIds = _reportColumnHelper.ApplicationColumns
                .Where(x => x.Module == ReportColumnModule.ApplicationDelegation)
                .Select(x => x.Id);
            // Selecting any delegation column restricts the definitions to those that use
            // delegations, so the delegation projection below only covers such applications.
            var showDelegationColumns = report.Items.Any(x => delegationColumnIds.Contains(x.HrComponentId));
            if (showDelegationColumns)
            {
                applicationDefinitionsQueryable = applicationDefinitionsQueryable.Where(x => x.UseDelegations);
            }
            var applicationDefinitionIds = await applicationDefinitionsQueryable
                .Select(x => x.Id).ToListAsync(cancellationToken);
            // Applications with status Odrzucony or Anulowany never produce rows.
            var userApplicationsQueryable = _context.UserApplications.Where(x =>
                applicationDefinitionIds.Contains(x.ApplicationId) &&  x.CompanyId == companyId &&
                x.Status != ApplicationStatus.Odrzucony && x.Status != ApplicationStatus.Anulowany);
            // Overlap test: an application is kept when it ends on or after the filter start and
            // starts on or before the filter end. An application that lies entirely before or
            // after the range is dropped, while one that covers the whole range is kept.
            if (filterStartDate.HasValue)
            {
                userApplicationsQueryable = userApplicationsQueryable.Where(x => x.EndDate >= filterStartDate);
            }

            if (filterEndDate.HasValue)
            {
                userApplicationsQueryable = userApplicationsQueryable.Where(x => x.StartDate <= filterEndDate);
            }
            if (showDelegationColumns)
            {
                // This projection carries the delegation header and its trips, so the delegation
                // columns and per-trip rows can be resolved in memory without further queries. For
                // each trip, OtherCosts is the sum of the costs of its other-cost entries.
                applications = await userApplicationsQueryable.Select(x => new GetReportDataUserApplicationBrief
                {
                    Id = x.Id,
                    UserId = x.OwnerId,
                    Name = x.Application.Name,
                    StartDate = x.StartDate,
                    EndDate = x.EndDate,
                    CreatedDate = x.Created,
                    WorkDays = x.WorkDays,
                    CalendarDays = x.CalendarDays,
                    TimeTotalHours = x.TimeTotalHours,
                    DelegationBrief = x.Delegation == null ? null : new GetReportDataDelegationBrief
                    {
                        DelegationNumber = x.Delegation.DelegationNumber,
                        DelegationYear = x.Delegation.DelegationYear,
                        DelegationKmCarBiggerAmount = x.Delegation.KmCarBiggerAmount,
                        DelegationKmCarSmallerAmount = x.Delegation.KmCarSmallerAmount,
                        DelegationDietAmount = x.Delegation.DietAmount,
                        DelegationTotalCost = x.Delegation.TotalCost,
                        DelegationKmMopedAmount = x.Delegation.KmMopedAmount,
                        DelegationKmMotorcycleAmount = x.Delegation.KmMotorcycleAmount,
                        DelegationBankAccount = x.Delegation.BankAccount,
                        DelegationStatus = x.Delegation.Status,
                        DelegationMonth = x.Delegation.DelegationMonth,
                        DelegationFormatNumber = x.Delegation.DelegationFormatNumber,
                        Trips = x.Delegation.DelegationTrips.Select(t => new GetReportDataUserApplicationTripBrief()
                        {
                            Id = t.Id,
                            DelegationProject = t.ProjectDictionaryValue != null
                                ? t.ProjectDictionaryValue.Value
                                : null,
                            DelegationTypeOfTransport = t.TypeOfTransport,
                            DelegationKmMoped = t.KmMoped,
                            DelegationKmMotorcycle = t.KmMotorcycle,
                            DelegationKmCarBigger = t.KmCarBigger,
                            DelegationKmCarSmaller = t.KmCarSmaller,
                            TicketPrice = t.TicketPrice,
                            LocalTransportExpenses = t.LocalTransportExpenses,
                            LocalTransportExpensesAbroad = t.LocalTransportExpensesAbroad,
                            AccommodationExpenses = t.AccommodationExpenses,
                            AccommodationExpensesAbroad = t.AccommodationExpensesAbroad,
                            OtherCosts = t.Others.Sum(o => o.Cost),
                        }).ToList()
                    },
                    DelegationDestination = x.DelegationDestination,
                    DelegationGoal = x.DelegationGoal,
                    DelegationReason = x.DelegationReason,
                    DelegationTypeOfTransport = x.DelegationTypeOfTransport,
                    Acceptance = x.AcceptanceStep,
                    Status = x.Status,
                    StartTime = x.StartTime,
                    EndTime = x.EndTime,
                    Justification = x.Substantiation
                }).ToListAsync(cancellationToken);
            }
            else
            {
                // This lighter projection is used when no delegation column is selected. It fills
                // only the general application fields that the non-delegation columns read.
                applications = await userApplicationsQueryable.Select(x => new GetReportDataUserApplicationBrief
                {
                    Id = x.Id,
                    UserId = x.OwnerId,
                    Name = x.Application.Name,
                    StartDate = x.StartDate,
                    EndDate = x.EndDate,
                    CreatedDate = x.Created,
                    WorkDays = x.WorkDays,
                    CalendarDays = x.CalendarDays,
                    TimeTotalHours = x.TimeTotalHours,
                    StartTime = x.StartTime,
                    EndTime = x.EndTime,
                    Status = x.Status,
                    Justification = x.Substantiation,
                    Acceptance = x.AcceptanceStep
                }).ToListAsync(cancellationToken);
            }
        }

        // The header fields come straight from the report, and the columns and rows are filled in
        // the loops below.
        GetReportDataViewModel result = new GetReportDataViewModel
        {
            ReportFeature = report.Feature,
            ReportName = report.Name,
            ReportOrigin = report.Origin,
            ReportType = report.Type,
            SummaryType = report.SummaryType,
            ReportId = report.Id,
        };
        // Columns are added in the order of the report items. Each column's DataField is later
        // used as the dictionary key for its value in every row, so two items with the same field
        // would collide on Add.
        foreach (var reportItem in report.Items)
        {
            var column = new ReportDataColumn
            {
                GroupIndex = reportItem.GroupIndex,
                Visible = !reportItem.Hidden,
                HrComponentId = reportItem.HrComponentId,
                HrComponentParentId = reportItem.HrComponentParentId,
                ValueType = ComponentValueType.Napis,
                ChartValue = reportItem.ChartValue,
                Type = reportItem.Type,
                Area = reportItem.Type.ToAreaString()
            };
            column.GenerateDataFiled();
            // Negative ids must exist in the helper's column list, because First throws for an
            // unknown id. Positive ids that have no loaded component still produce a column, with
            // a null caption and the Napis value type.
            if (reportItem.HrComponentId < 0)
            {
                var reportColumnBrief = _reportColumnHelper.Columns.First(x => x.Id == reportItem.HrComponentId);
                column.Caption = reportColumnBrief.Name;
                column.ValueType = reportColumnBrief.ValueType;
            }
            else
            {
                var hrComponentModel = hReComponentModels.FirstOrDefault(x => x.Id == reportItem.HrComponentId);
                column.ValueType = hrComponentModel?.ValueType ?? ComponentValueType.Napis;
                column.Caption = hrComponentModel?.Name;
                column.Currency = hrComponentModel?.Currency;
                column.Multivalue = hrComponentModel?.Multivalue;
                column.Procent = hrComponentModel?.Procent;
                column.SumMultivalueAmounts = hrComponentModel?.SumMultivalueAmounts;
                column.PresentHoursAndMinutes = hrComponentModel?.PresentHoursAndMinutes;
            }
            result.Columns.Add(column);
        }
        // The set of users comes from a separate query that combines the report's access entries
        // with its user filter. Each user then yields zero or more rows.
        var users = await _sender.Send(new GetAccessibleUsersQuery(report.Accesses, report.UserFilter), cancellationToken);
        // Keeps the row hashes already emitted. It spans every user, so a row identical to one
        // from an earlier user is skipped.
        var actualDataKeys = new List<int>();
        foreach (var user in users)
        {
            var datesList = new List<GerReportDataHrComponentDatePair>();
            // The user's manager is looked up once per user and reused for every -39 cell of that
            // user's rows.
            var userCurrentManager = _cache.FindUser(user.GetManagerId(companyId));

            #region Get dates for dxReports

            // In HR mode each user's rows are keyed by the date ranges of their HR component
            // entries, collected in two steps: entries in the filter range, then extra values
            // sharing those start dates.
            if (!hasApplicationColumns)
            {
                var hrComponentColumns = result.Columns
                    .Where(x => x.HrComponentId > 0)
                    .ToList();
                foreach (var column in hrComponentColumns)
                {
                    // Every stored entry of the component becomes a candidate range. An entry is
                    // kept when it overlaps the filter, and a missing start or end date counts as
                    // open on that side, so an entry with no end date always passes the start
                    // check.
                    var hrDataValues = user.GetElementValues(column.HrComponentId, column.HrComponentParentId, _cacheManager);
                    foreach (var hrElementData in hrDataValues)
                    {
                        var data = new GerReportDataHrComponentDatePair
                        {
                            StartDate = hrElementData.StartDate?.ToDateTime().Date,
                            EndDate = hrElementData.EndDate?.ToDateTime().Date,
                            Guid = hrElementData.Guid,
                            HrComponentId = column.HrComponentId,
                            HrComponentParentId = column.HrComponentParentId,
                            HasHrValue = !string.IsNullOrEmpty(hrElementData.Value)
                        };
                        var checkStartDate = filterStartDate == null
                                             || data.EndDate == null 
                                             || data.EndDate >= filterStartDate;
                        var checkEndDate = filterEndDate == null
                                           || data.StartDate == null
                                           || data.StartDate <= filterEndDate;
                        var entryIsInTimeRange = checkStartDate
                                                 && checkEndDate;
                        if (entryIsInTimeRange)
                            datesList.Add(data);
                    }
                }
    
                var fullTimeHrComponentColumns = result.Columns
                    .Where(x => x.HrComponentId > 0)
                    .ToList();
                // Only ranges that carry a value are expanded, newest start first.
                var datesListData = datesList
                    .Where(x => x.HasHrValue)
                    .OrderByDescending(x => x.StartDate);
                // ToList takes a snapshot of the lazy query first, because datesList gains entries
                // inside this loop and enumerating it while it changes would throw.
                foreach (var date in datesListData.ToList())
                {
                    var startDateFormatted = date.StartDate ?? DateTime.MinValue;
                    foreach (var column in fullTimeHrComponentColumns)
                    {
                        // Fetches the values valid at this range's start. When several non-empty
                        // values exist for a column, each one from the second onward is added as
                        // its own range with that entry's Guid, so that multi-value components can
                        // give separate rows; the first value is not added here.
                        var hrDataValues = user.GetElementValues(column.HrComponentId, column.HrComponentParentId, _cacheManager, startDateFormatted).Where(x=> !string.IsNullOrEmpty(x.Value)).ToList();
                        if( hrDataValues.Count>1)
                        {
                            for(int i=1; i < hrDataValues.Count; i++)
                            {
                                var data = new GerReportDataHrComponentDatePair
                                {
                                    StartDate = startDateFormatted,
                                    EndDate = date.EndDate,
                                    Guid = hrDataValues[i].Guid,
                                    HrComponentId = column.HrComponentId,
                                    HrComponentParentId = column.HrComponentParentId,
                                    HasHrValue = !string.IsNullOrEmpty(hrDataValues[i].Value)
                                };
                                datesList.Add(data);
                            } 
                        }
                    }
                }
            }
            #endregion

            // Application rows are added after the HR ranges, and only the user's own applications
            // are used.
            foreach (var app in applications.Where(x => x.UserId == user.Id))
            {
                // With the -40 column selected, a delegation with trips gets one range per trip,
                // carrying the trip id so that trip-level values can be picked. Every other
                // application gets a single range.
                if (showDelegationAppSummaryInfomation && app.DelegationBrief?.Trips.Any() == true)
                {
                    foreach (var trip in app.DelegationBrief.Trips)
                    {
                        datesList.Add(new GerReportDataHrComponentDatePair() {StartDate = app.StartDate, EndDate = app.EndDate, UserApplicationId = app.Id, DelegationTripId = trip.Id});
                    }
                }
                else
                {
                    datesList.Add(new GerReportDataHrComponentDatePair() {StartDate = app.StartDate, EndDate = app.EndDate, UserApplicationId = app.Id});
                }
            }
            #region Calculate available dates
            // Ranges with the same start, application, trip and Guid collapse into one group and
            // so into one candidate row. A null start is treated as the earliest date when
            // ordering.
            var datesRanges = datesList.OrderBy(x => x.StartDate ?? DateTime.MinValue).ToLookup(x => new {x.StartDate, x.UserApplicationId, x.DelegationTripId, x.Guid});

            // In HR mode every range is evaluated once for each value index from 0 up to
            // indexHrValues. Application mode runs only index 0.
            for (int day = 0; day <= indexHrValues; ++day)
            {
                foreach (var datesRange in datesRanges)
                {
                    var startDate = datesRange.Key.StartDate ?? DateTime.MinValue;
                    Dictionary<string, object?> dto = new Dictionary<string, object?>();
                    
                    // The row hash is seeded with the trip id, so two trips of one delegation with
                    // identical visible values still give distinct rows.
                    int actualDataHashValue = datesRange.Key.DelegationTripId ?? 0;
                    // Stays true until a column finds a value for this exact range and index. Only
                    // rows where it became false are emitted.
                    bool hasHrValues = true;
                    foreach (var column in result.Columns)
                    {
                        switch (column.HrComponentId)
                        {
                            case -2:
                                
                                // The display name is part of the hash, which keeps rows of
                                // different users apart when their other values match.
                                dto.Add(column.DataField, user.DisplayName);
                                actualDataHashValue = HashCode.Combine(actualDataHashValue, user.DisplayName);
                                break;
                            case -39:
                                //Pracownik zarządzający
                                dto.Add(column.DataField, userCurrentManager?.DisplayName);
                                break;
                            case -3:
                                var department = user.GetDepartment(companyId);
                                dto.Add(column.DataField, department);
                                actualDataHashValue = HashCode.Combine(actualDataHashValue, department);
                                break;
                            case -4: // Stanowisko
                                // When the company has no position component configured, this
                                // column gets no key in the row at all. When one is configured,
                                // the position is read as of the range's start date.
                                if (managerData!.StanowiskoId != null)
                                {
                                    var stanowisko = user.TryGetHrValue(startDate, managerData.StanowiskoId.Value, managerData.StanowiskoParentId, null);
                                    dto.Add(column.DataField, stanowisko);
                                    actualDataHashValue = HashCode.Combine(actualDataHashValue, stanowisko);
                                }
                                break;
                            case -5: // Date start
                                var dateStart = datesRange.Key.StartDate?.ToString("yyyy-MM-dd");
                                dto.Add(column.DataField, dateStart);
                                actualDataHashValue = HashCode.Combine(actualDataHashValue, dateStart);

                                break;
                            case -6: // Date end
                                // The end date comes from the first pair in the group. Pairs that
                                // were merged by the grouping key may have had other end dates.
                                var dateEnd = datesRange.First().EndDate?.ToString("yyyy-MM-dd");
                                dto.Add(column.DataField, dateEnd);
                                actualDataHashValue = HashCode.Combine(actualDataHashValue, dateEnd);
                                break;
                            case -40: //Delegacja selektor fragmentu
                            case -38: // Create date
                            case -37:
                            case -36:
                            case -35:
                            case -34: // Czas trwania
                            case -33:
                            case -32:
                            case -31:
                            case -30:
                            case -29:
                            case -28:
                            case -27:
                            case -26:
                            case -25:
                            case -24:
                            case -23:
                            case -22:
                            case -21:
                            case -20:
                            case -19:
                            case -18:
                            case -17:
                            case -16:
                            case -15:
                            case -14: // DelegationReason
                            case -13: // DelegationGoal
                            case -12: // DelegationDestination
                            case -11: // DelegationTypeOfTransport
                            case -10:
                            case -9:
                            case -8: // DelegationWorkDays
                            case -7: // Delegation name
                                // Application columns are filled only for ranges that come from an
                                // application. HR ranges leave these keys absent from the row.
                                if (datesRange.Key.UserApplicationId != null)
                                {
                                    var application = applications.FirstOrDefault(x=>x.Id == datesRange.Key.UserApplicationId);
                                    // The current trip is resolved from the range's trip id and is
                                    // null for application-level rows.
                                    var currentTrip = application?.GetDelegationTrip(datesRange.Key.DelegationTripId);
                                    // Maps each application column id to its value. Columns such
                                    // as -20 and -24 to -28 return the trip's figures on per-trip
                                    // rows and the application-wide figures otherwise. The
                                    // dictionary covers every id listed in the case labels above,
                                    // so the indexer below finds a key for each.
                                    var mapper = new Dictionary<int, Func<GetReportDataUserApplicationBrief, object?>>
                                    {
                                        [-7] = application => application.Name,
                                        [-8] = application => application.WorkDays,
                                        [-9] = application => application.CalendarDays,
                                        [-10] = application => application.TimeTotalHours,
                                        [-11] = application => currentTrip?.DelegationTypeOfTransport ?? application.DelegationTypeOfTransport,
                                        [-12] = application => application.DelegationDestination,
                                        [-13] = application => application.DelegationGoal,
                                        [-14] = application => application.DelegationReason,
                                        [-15] = application => application.DelegationBrief?.DelegationDietAmount,
                                        [-16] = application => application.DelegationBrief?.DelegationKmCarSmallerAmount,
                                        [-17] = application => application.DelegationBrief?.DelegationKmCarBiggerAmount,
                                        [-18] = application => application.DelegationBrief?.DelegationKmMotorcycleAmount,
                                        [-19] = application => application.DelegationBrief?.DelegationKmMopedAmount,
                                        [-21] = application => application.DelegationBrief?.DelegationBankAccount,
                                        [-22] = application => application.DelegationBrief?.DelegationYear,
                                        [-23] = application => application.GetDelegationNumber(),
                                        [-40] = application => currentTrip?.DelegationProject,
                                        [-20] = application => datesRange.Key.DelegationTripId.HasValue ? application.GetDelegationTripTotalCost(datesRange.Key.DelegationTripId) : application.DelegationBrief?.DelegationTotalCost,
                                        [-24] = application => datesRange.Key.DelegationTripId.HasValue ? currentTrip?.DelegationKmCarSmaller : application.GetDelegationKmCarSmaller(),
                                        [-25] = application => datesRange.Key.DelegationTripId.HasValue ? currentTrip?.DelegationKmCarBigger : application.GetDelegationKmCarBigger(),
                                        [-26] = application => datesRange.Key.DelegationTripId.HasValue ? currentTrip?.DelegationKmMotorcycle : application.GetDelegationKmMotorcycle(),
                                        [-27] = application => datesRange.Key.DelegationTripId.HasValue ? currentTrip?.DelegationKmMoped : application.GetDelegationKmMoped(),
                                        [-28] = application => datesRange.Key.DelegationTripId.HasValue ? application.GetDelegationKmSum(datesRange.Key.DelegationTripId) : application.GetDelegationKmSum(),
                                        [-29] = application => application.GetMonth(),
                                        [-30] = application => application.GetQuarter(),
                                        [-31] = application => application.Acceptance,
                                        [-32] = application => application.Status,
                                        [-33] = application => application.Justification,
                                        [-34] = application => application.GetDays(),
                                        [-35] = application => application.GetStartTimeOnly(),
                                        [-36] = application => application.GetEndTimeOnly(),
                                        [-37] = application => application.DelegationBrief?.DelegationStatus,
                                        [-38] = application => application.CreatedDate,
                                    };
                                    // An application id that is not in the loaded list yields null
                                    // instead of calling the mapper.
                                    var dataValue = application == null ? null : mapper[column.HrComponentId](application);
                                    // Any non-null application value marks the row for output,
                                    // even when every HR column is empty.
                                    if (dataValue != null)
                                    {
                                        hasHrValues = false;
                                    }
                                    dto.Add(column.DataField, dataValue);
                                    actualDataHashValue = HashCode.Combine(actualDataHashValue, dataValue);
                                }

                                break;
                            
                            default:
                                // Walks the value index from the current pass down to 0 until a
                                // lookup returns non-null, first matching the range's Guid and
                                // then without it. For example, on pass 2 with a value only at
                                // index 0, the cell is filled with that value.
                                string? value = null;
                                for (int j = day; value == null && j >= 0; j--)
                                {
                                    //Szuka konkretnego numeru iteracji jeśli nie zwraca wartości to bierze pierwszą wartość dla danego stanowiska
                                    value = user.TryGetHrValue(startDate, column.HrComponentId, column.HrComponentParentId, j, datesRange.Key.Guid);
                                    if (string.IsNullOrWhiteSpace(value))
                                    {
                                        value = user.TryGetHrValue(startDate, column.HrComponentId, column.HrComponentParentId, j);
                                    }
                                    // Only a value found at the current pass index marks the row.
                                    // In the example above, the index 0 fallback fills the cell
                                    // but does not on its own cause a row to be emitted on pass 2.
                                    if(!string.IsNullOrWhiteSpace(value)&j==day)
                                        hasHrValues = false;
                                }
    
                                // The raw value is formatted with the component's definition, and
                                // a missing definition is passed as null.
                                value = HrComponentValueFormater.Format(hReComponentModels.FirstOrDefault(x => x.Id == column.HrComponentId), value);
                                // Formatted values that parse as numbers under the Polish culture
                                // are stored as double, and anything else is stored as the
                                // formatted string.
                                if (double.TryParse(value, _cultureInfo, out var parsedValue))
                                {
                                    dto.Add(column.DataField, parsedValue);
                                }
                                else
                                {
                                    dto.Add(column.DataField, value);
                                }
                                // The hash uses the formatted string rather than the parsed
                                // number, so equal text in this column gives equal contributions.
                                actualDataHashValue = HashCode.Combine(actualDataHashValue, value);
                                break;
                        }
                    }
                    // A row is emitted only when at least one application or HR column for this
                    // iteration supplied a value, and only once per combined hash. The hash takes
                    // each value in column order, so the same values in other columns make another
                    // row; string hashes are randomized per process, so keys are meaningful only
                    // within this call.
                    if (!hasHrValues && !actualDataKeys.Contains(actualDataHashValue))
                    {
                        result.DataSource.Add(dto);
                        actualDataKeys.Add(actualDataHashValue);
                    }

                }
            }
            #endregion
        }
        // Columns and rows are returned together, and each row's keys match the columns' DataField
        // values that were filled for it.
        return result;
    }
}
