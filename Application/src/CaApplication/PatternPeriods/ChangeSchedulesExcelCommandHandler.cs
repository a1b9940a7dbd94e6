/*
 * Imports a batch of per-card schedule entries and writes them as one combined schedule import,
 * returning a report with a row for every entry. Handle first builds an authorization context: it
 * maps card numbers to users, keeps only users the caller may manage, and resolves fallback colors
 * from named pattern periods. Each entry is then turned into a WorkHourImport, either from a
 * pattern-day shortcut or from start/finish times, or as a day off when both times are blank;
 * failures go straight to the report as issues. Valid entries are grouped per ERP id and sent once
 * through ISender as an ImportSchedulesCommand. Success rows are written only if that single call
 * succeeds, and issues are appended as error rows at the end.
 */
using System.Data;
using System.Linq.Expressions;
using Application.Abstractions;
using Application.Controllers.Resources;
using Application.Controllers.ViewModels;
using Application.Core;
using Application.Core.Models.Dto;
using Application.Core.Repositories.Calendar;
using Application.CaApplication.Common.Models;
using Application.CaApplication.PatternPeriods.Commands.ScheduleSynchronization;
using Application.Core.Container;
using Domain;
using Domain.Common;
using Domain.Helpers;
using Domain.TempAbstractions.Messaging;
using MediatR;
using Microsoft.AspNetCore.Http;
using Microsoft.EntityFrameworkCore;

namespace Application.CaApplication.PatternPeriods;

/// <summary>
/// Handles ChangeSchedulesExcelCommand. The constants below double as pattern-period names, day
/// names written into the import, and report status, entry-type and issue codes.
/// </summary>
internal sealed class ChangeSchedulesExcelCommandHandler : ICommandHandler<ChangeSchedulesExcelCommand, ImportReportModel>
{
    /// <summary>
    /// These names are both looked up as PatternPeriod names in GetPatternColorAsync and used as
    /// the Name of generated day-off and work-day WorkHourImport entries.
    /// </summary>
    private const string SaturdayContext = "Sobota";
    private const string SundayContext = "Niedziela";
    private const string AdditionalDayOffContext = "Dodatkowy dzień wolny";
    private const string HolidayContext = "Święto";
    private const string WorkDayContext = "Dzień roboczy";
    /// <summary>
    /// Fallback colors used when no matching pattern period or pattern day supplies a non-blank
    /// BackgroundColor; Saturday and the additional day off share one default.
    /// </summary>
    private const string HolidayDefaultColor = "#ffff00";
    private const string SaturdayAdditionalDayOffDefaultColor = "#c0c0c0";
    private const string SundayDefaultColor = "#808080";
    /// <summary>
    /// Shown in the report's new value for a missing start or finish time, e.g. "08:00 -&gt;
    /// --:--".
    /// </summary>
    private const string NoTimePlaceholder = "--:--";
    private const string EntryTypeEvent = "event";
    private const string EntryTypeHours = "hours";
    private const string EntryTypeDayOff = "dayoff";
    private const string StatusOk = "OK";
    private const string StatusError = "ERROR";
    private const string MessageImported = "Zaimportowano poprawnie";
    /// <summary>
    /// Issue codes written to ImportIssueModel.Code, one for each kind of failure this handler
    /// detects.
    /// </summary>
    private const string IssueCodeInvalidOrUnauthorizedCard = "invalid_or_unauthorized_card";
    private const string IssueCodeMissingForeignId = "missing_foreign_id";
    private const string IssueCodeUnknownEventCode = "unknown_event_code";
    private const string IssueCodeInvalidTimeFormat = "invalid_time_format";
    private const string IssueCodeImportFailed = "import_failed";

    private IAppDbContext _context;
    private IScheduleRepository _scheduleRepository;
    private ICache _cache;
    private IRepositoryWrapper _repository;
    private ICurrentUserService _currentUserService;
    private ISender _sender;

    public ChangeSchedulesExcelCommandHandler(IAppDbContext context,
        IScheduleRepository scheduleRepository,
        ICache cache,
        IRepositoryWrapper repository,
        ICurrentUserService currentUserService,
        ISender sender)
    {
        _context = context;
        _scheduleRepository = scheduleRepository;
        _cache = cache;
        _repository = repository;
        _currentUserService = currentUserService;
        _sender = sender;
    }

    /// <summary>
    /// Runs the whole pipeline in a fixed order: authorization and colors, per-entry preparation,
    /// one batch import, then the report totals and rows. Every path returns Result.Success;
    /// failures show up only as report issues and report.Success being false.
    /// </summary>
    public async Task<Result<ImportReportModel>> Handle(ChangeSchedulesExcelCommand request, CancellationToken cancellationToken)
    {
        var model = request.Data;
        var report = CreateInitialReport(model);
        var (companyId, myId) = _currentUserService.GetCompanyAndUserIdOrThrow();
        var repId = companyId;
        var currentUserId = myId;

        // An empty input skips all lookups and is reported as successful, with TotalUsers and
        // every other count at zero.
        if (IsEmptyImport(model))
        {
            report.Success = true;
            return Result.Success(report);
        }

        // Must run before preparation, because PrepareImportEntries reads the card map, authorized
        // ids and colors from this context.
        var importAuthorizationContext = await BuildAuthorizationContext(model, repId, currentUserId, cancellationToken);

        var preparedImport = await PrepareImportEntries(
            model,
            repId,
            report,
            importAuthorizationContext,
            cancellationToken);

        // Either every prepared entry is saved or none is; this call also fills the success rows
        // and ImportedEntries.
        await ExecutePreparedImport(repId, report, preparedImport, cancellationToken);

        // Counts users with at least one entry that passed preparation, so it is set even when the
        // batch import itself failed.
        report.Summary.UsersWithAnyImport = preparedImport.UsersWithAnyImport.Count;

        // Appends error rows after any success rows, so the finished Rows list holds successes
        // first and then failures.
        FinalizeReportRows(report);
        // Any failed entry, whether from preparation or from the batch, makes the whole report
        // unsuccessful.
        report.Success = report.Summary.FailedEntries == 0;

        return Result.Success(report);
    }

    /// <summary>
    /// TotalUsers counts input items, not distinct cards, so a card listed twice counts twice.
    /// </summary>
    private static ImportReportModel CreateInitialReport(List<PatternPeriodChangeHoursImportModel> model)
    {
        return new ImportReportModel
        {
            Summary =
            {
                TotalUsers = model.Count,
            },
        };
    }

    private static bool IsEmptyImport(List<PatternPeriodChangeHoursImportModel> model)
    {
        return model.Count == 0;
    }

    /// <summary>
    /// Builds the lookup data for the whole import in one pass: the users' cards as of today, the
    /// set of user ids the caller may edit, and the colors for day-off and work-day entries.
    /// </summary>
    private async Task<ImportAuthorizationContext> BuildAuthorizationContext(List<PatternPeriodChangeHoursImportModel> model, Guid companyId, string myId, CancellationToken cancellationToken)
    {
        // Blank card numbers and duplicates are dropped before the card lookup, so each card is
        // queried once.
        var cardsIds = model.Where(c => !string.IsNullOrEmpty(c.RcpCardNumber)).Select(c => c.RcpCardNumber!).Distinct().ToList();
        var usersCards = await _scheduleRepository.GetUsersCards(cardsIds, Constants.HrElements.UserCardElementName(), companyId, DateTime.Today);
        var isAppAdmin = _currentUserService.CanApplicationAdminView();

        var user = _cache.FindUser(myId);
        var userStructure = _repository.User.BuildUserStructure(companyId, user, false, false, false, false);
        IEnumerable<string> structureUsers;
        // A non-admin sees only the users returned by its own user structure; an application admin
        // sees every structure user of the company.
        if (!isAppAdmin)
        {
            structureUsers = userStructure.GetUserIds(true, true);
        }
        else
        {
            structureUsers = _cache.GetStructureUsers(companyId, false).Select(c => c.Id);
        }

        // A card's owner is authorized if it is the caller or is among the structure users; an
        // owner outside both sets makes that card resolve to no user later.
        var authorizedIds = usersCards
            .Select(c => c.UserId)
            .Where(c => myId == c || structureUsers.Contains(c))
            .ToHashSet();

        // Each color comes from the newest pattern period with that name, falling back to the
        // constant when none is found or its first day has no color.
        var saturdayColor = await GetPatternColorAsync(
            companyId,
            SaturdayContext,
            SaturdayAdditionalDayOffDefaultColor,
            cancellationToken);
        var sundayColor = await GetPatternColorAsync(
            companyId,
            SundayContext,
            SundayDefaultColor,
            cancellationToken);
        var additionalDayOffColor = await GetPatternColorAsync(
            companyId,
            AdditionalDayOffContext,
            SaturdayAdditionalDayOffDefaultColor,
            cancellationToken);
        var dayOffVisual = new DayOffVisualDefinition(
            saturdayColor,
            sundayColor,
            additionalDayOffColor);
        // The work-day fallback is the same literal that TryBuildWorkHourImportForSchedule uses
        // for a pattern day without a color.
        var workDayColor = await GetPatternColorAsync(
            companyId,
            WorkDayContext,
            "#eaeaea",
            cancellationToken);

        return new ImportAuthorizationContext(
            usersCards,
            authorizedIds,
            dayOffVisual,
            workDayColor);
    }

    /// <summary>
    /// Walks every input item, rejecting whole items with an unknown or unauthorized card or a
    /// missing ERP id, and otherwise converting its entries one by one into PreparedImportData.
    /// </summary>
    private async Task<PreparedImportData> PrepareImportEntries(
        List<PatternPeriodChangeHoursImportModel> model,
        Guid companyId,
        ImportReportModel report,
        ImportAuthorizationContext authorizationContext,
        CancellationToken cancellationToken)
    {
        var preparedImport = new PreparedImportData();
        // Shared by all users of this import, so each distinct shortcut is queried once; null
        // results are kept too, so an unknown code is not queried again. Keys compare
        // case-insensitively, so "ab" and "AB" reuse whichever result was loaded first.
        Dictionary<string, PatternDay?> shortcutPatternDayCache = new(StringComparer.OrdinalIgnoreCase);

        foreach (var item in model)
        {
            // Entries are counted before any check, so TotalEntries also covers entries of
            // rejected cards.
            report.Summary.TotalEntries += item.Schedule.Count;

            // An empty result means either no card matched or the owner is not authorized; both
            // get the same issue code.
            var userId = ResolveAuthorizedUserId(item, authorizationContext.UsersCards, authorizationContext.AuthorizedIds);
            if (string.IsNullOrEmpty(userId))
            {
                AddUnauthorizedCardIssues(report, item);
                continue;
            }

            // The ERP id is the key the batch import uses for a user, so without it none of the
            // user's entries can be sent.
            var userForeignId = _cache.FindUser(userId)?.GetErpId(companyId);
            if (!userForeignId.HasValue)
            {
                AddMissingForeignIdIssues(report, item);
                continue;
            }

            var hasAnyValidEntryForUser = await PrepareUserScheduleEntries(
                companyId,
                item,
                userForeignId.Value,
                report,
                preparedImport,
                authorizationContext.DayOffVisual,
                authorizationContext.WorkDayColor,
                shortcutPatternDayCache,
                cancellationToken);

            // A user whose entries all failed conversion is not counted in UsersWithAnyImport.
            if (hasAnyValidEntryForUser)
                preparedImport.UsersWithAnyImport.Add(userId);
        }

        return preparedImport;
    }

    /// <summary>
    /// Converts each entry of one item, recording a failure issue for each bad entry and appending
    /// each good one to the user's list keyed by ERP id. Returns true if at least one entry was
    /// accepted.
    /// </summary>
    private async Task<bool> PrepareUserScheduleEntries(
        Guid companyId,
        PatternPeriodChangeHoursImportModel item,
        int userForeignId,
        ImportReportModel report,
        PreparedImportData preparedImport,
        DayOffVisualDefinition dayOffVisual,
        string workDayColor,
        Dictionary<string, PatternDay?> shortcutPatternDayCache,
        CancellationToken cancellationToken)
    {
        var hasAnyValidEntryForUser = false;

        foreach (var schedule in item.Schedule)
        {
            var conversionResult = await TryBuildWorkHourImportForSchedule(
                companyId,
                schedule,
                dayOffVisual,
                workDayColor,
                shortcutPatternDayCache,
                cancellationToken);
            if (!conversionResult.Success)
            {
                AddFailureIssue(
                    report,
                    conversionResult.IssueCode!,
                    conversionResult.IssueMessage!,
                    item.RcpCardNumber,
                    schedule);
                continue;
            }

            // Creates the user's list on first use; two input items whose cards belong to the same
            // ERP id share this list.
            if (!preparedImport.ValidEntriesByForeignId.TryGetValue(userForeignId, out var entries))
            {
                entries = new List<PreparedScheduleEntry>();
                preparedImport.ValidEntriesByForeignId[userForeignId] = entries;
            }

            // The date keeps only its day part, so any time of day in the entry's timestamp is
            // dropped.
            entries.Add(new PreparedScheduleEntry(schedule.Day.ToDateTime().Date, conversionResult.WorkHour!));
            // Success rows are held back here and reported only after the batch import succeeds.
            preparedImport.PendingSuccessRows.Add((item.RcpCardNumber, schedule));
            hasAnyValidEntryForUser = true;
        }

        return hasAnyValidEntryForUser;
    }

    /// <summary>
    /// Sends all prepared entries in a single ImportSchedulesCommand and then records either one
    /// failure issue for the whole batch or one success row per pending entry.
    /// </summary>
    private async Task ExecutePreparedImport(
        Guid companyId,
        ImportReportModel report,
        PreparedImportData preparedImport,
        CancellationToken cancellationToken)
    {
        // With nothing valid, no command is sent and ImportedEntries stays zero.
        if (preparedImport.ValidEntriesByForeignId.Count == 0)
            return;

        var importRequest = BuildImportRequest(preparedImport.ValidEntriesByForeignId);
        var importResult = await _sender.Send(new ImportSchedulesCommand(
                companyId,
                importRequest),
            cancellationToken);
        if (!importResult.Succeeded)
        {
            // A single issue without card or day stands for the whole batch, but FailedEntries
            // grows by the number of pending rows (at least 1), e.g. five prepared entries add
            // five failures.
            AddFailureIssue(
                report,
                IssueCodeImportFailed,
                importResult.FirstError ?? "Błąd podczas importu harmonogramu",
                null,
                null,
                Math.Max(1, preparedImport.PendingSuccessRows.Count));
            return;
        }

        // Raport sukcesów budujemy dopiero po udanym zapisie całego batcha.
        foreach (var (cardNumber, schedule) in preparedImport.PendingSuccessRows)
            AddSuccessRow(report, cardNumber, schedule);

        report.Summary.ImportedEntries = preparedImport.PendingSuccessRows.Count;
    }

    /// <summary>
    /// Mutable accumulator filled by PrepareImportEntries and read by ExecutePreparedImport and
    /// Handle.
    /// </summary>
    private sealed class PreparedImportData
    {
        /// <summary>
        /// Keyed by ERP id; each list holds that user's accepted entries in input order.
        /// </summary>
        public Dictionary<int, List<PreparedScheduleEntry>> ValidEntriesByForeignId { get; } = new();
        /// <summary>
        /// One item per accepted entry, in the order entries were accepted, used to build success
        /// rows later.
        /// </summary>
        public List<(string RcpCardNumber, ScheduleDefinition Schedule)> PendingSuccessRows { get; } = new();
        /// <summary>
        /// Holds application user ids, not ERP ids, so duplicate items for one user count once.
        /// </summary>
        public HashSet<string> UsersWithAnyImport { get; } = new();
    }


    /// <summary>
    /// Read-only data built once per import by BuildAuthorizationContext.
    /// </summary>
    private sealed record ImportAuthorizationContext(
        List<UserWorkTimeCard> UsersCards,
        HashSet<string> AuthorizedIds,
        DayOffVisualDefinition DayOffVisual,
        string WorkDayColor);

    private sealed record DayOffVisualDefinition(
        string SaturdayColor,
        string SundayColor,
        string AdditionalDayOffColor);

    /// <summary>
    /// Takes the first card whose CardId equals the item's card number, and returns its user id
    /// only if that id is in the authorized set; otherwise returns an empty string.
    /// </summary>
    private static string ResolveAuthorizedUserId(PatternPeriodChangeHoursImportModel item, List<UserWorkTimeCard> usersCards, HashSet<string> authorizedIds)
    {
        var resolvedUserId = usersCards.Find(u => u.CardId == item.RcpCardNumber)?.UserId ?? string.Empty;
        return !string.IsNullOrEmpty(resolvedUserId) && authorizedIds.Contains(resolvedUserId)
            ? resolvedUserId
            : string.Empty;
    }

    /// <summary>
    /// Records one issue per entry of the item, or a single issue without day data when the item
    /// has no entries, so the rejected card still appears in the report.
    /// </summary>
    private static void AddUnauthorizedCardIssues(ImportReportModel report, PatternPeriodChangeHoursImportModel item)
    {
        var issueMessage = $"Nie znaleziono pracownika dla karty lub brak uprawnień: {item.RcpCardNumber}";

        if (item.Schedule.Count == 0)
        {
            AddFailureIssue(report, IssueCodeInvalidOrUnauthorizedCard, issueMessage, item.RcpCardNumber);
            return;
        }

        foreach (var schedule in item.Schedule)
        {
            AddFailureIssue(
                report,
                IssueCodeInvalidOrUnauthorizedCard,
                issueMessage,
                item.RcpCardNumber,
                schedule);
        }
    }

    /// <summary>
    /// Records one issue per entry; an item with no entries adds no issue here.
    /// </summary>
    private static void AddMissingForeignIdIssues(ImportReportModel report, PatternPeriodChangeHoursImportModel item)
    {
        var missingForeignIdMessage = "Brak identyfikatora ERP dla pracownika przypisanego do karty: " + item.RcpCardNumber;

        foreach (var schedule in item.Schedule)
        {
            AddFailureIssue(
                report,
                IssueCodeMissingForeignId,
                missingForeignIdMessage,
                item.RcpCardNumber,
                schedule);
        }
    }

    /// <summary>
    /// Converts one entry into a single-date WorkHourImport, or returns Success false with an issue
    /// code and message. An event code takes precedence over any times given in the same entry.
    /// </summary>
    private async Task<(bool Success, WorkHourImport? WorkHour, string? IssueCode, string? IssueMessage)> TryBuildWorkHourImportForSchedule(
        Guid companyId,
        ScheduleDefinition schedule,
        DayOffVisualDefinition dayOffVisual,
        string workDayColor,
        Dictionary<string, PatternDay?> shortcutPatternDayCache,
        CancellationToken cancellationToken)
    {
        var day = schedule.Day.ToDateTime().Date;
        // The code is trimmed before lookup, so surrounding spaces do not make it unknown.
        var shortcut = schedule.EventCode?.Trim();
        if (!string.IsNullOrWhiteSpace(shortcut))
        {
            // Loads the company's pattern day with this unique shortcut and its time definitions,
            // without tracking, only on the first use of the shortcut.
            if (!shortcutPatternDayCache.TryGetValue(shortcut, out var patternDay))
            {
                patternDay = await _context.PatternDays
                    .AsNoTracking()
                    .Include(x => x.TimeDefinitions)
                    .FirstOrDefaultAsync(x => x.CompanyId == companyId && x.UniqueShortcut == shortcut,
                        cancellationToken);
                shortcutPatternDayCache[shortcut] = patternDay;
            }

            if (patternDay == null)
            {
                return (false, null, IssueCodeUnknownEventCode, "Nieznany kod zdarzenia: " + shortcut);
            }

            // Time definitions are ordered by Index; the first non-break definition gives the
            // start and end, and every break definition becomes a break with a zero third value.
            var timeDefs = patternDay.TimeDefinitions.OrderBy(x => x.Index).ToList();
            var firstWork = timeDefs.FirstOrDefault(x => !x.Break);
            var breaks = timeDefs.Where(x => x.Break)
                .Select(x => new WorkHourBreak(x.StartTime, x.EndTime, TimeSpan.Zero))
                .ToArray();
            // A pattern day counts as a holiday if its flag is set or its name equals
            // HolidayContext in any letter case.
            var isHoliday = patternDay.Holiday || string.Equals(patternDay.Name, HolidayContext, StringComparison.OrdinalIgnoreCase);
            // The pattern day's own color wins; otherwise holidays get the holiday default and
            // other days the work-day literal.
            var color = string.IsNullOrWhiteSpace(patternDay.BackgroundColor)
                ? (isHoliday ? HolidayDefaultColor : "#eaeaea")
                : patternDay.BackgroundColor;

            return (true, new WorkHourImport
            {
                Id = null,
                Name = patternDay.Name,
                StartTime = firstWork?.StartTime,
                EndTime = firstWork?.EndTime,
                Breaks = breaks,
                OnlyWorkTime = timeDefs.Any(x => x.OnlyWorkTime),
                IsHoliday = isHoliday,
                Color = color,
                Dates = new[] { day },
            }, null, null);
        }

        // Each time is invalid when text is present but TryToTimeSpan yields no value, or when
        // only one of the two is given, e.g. start "08:00" with a blank finish fails with
        // invalid_time_format.
        var startTime = schedule.StartTime.TryToTimeSpan();
        var finishTime = schedule.FinishTime.TryToTimeSpan();
        var hasStart = !string.IsNullOrWhiteSpace(schedule.StartTime);
        var hasFinish = !string.IsNullOrWhiteSpace(schedule.FinishTime);

        if ((hasStart && !startTime.HasValue) || (hasFinish && !finishTime.HasValue) || (hasStart != hasFinish))
        {
            return (false, null,
                IssueCodeInvalidTimeFormat,
                "Nieprawidłowy format godzin: " + schedule.StartTime + " - " + schedule.FinishTime);
        }

        // Both times blank makes a day off, named and colored by weekday: Saturday and Sunday get
        // their own names and colors, and every other weekday becomes an additional day off.
        if (!startTime.HasValue && !finishTime.HasValue)
        {
            var (dayOffName, dayOffColor) = day.DayOfWeek switch
            {
                DayOfWeek.Saturday => (SaturdayContext, dayOffVisual.SaturdayColor),
                DayOfWeek.Sunday => (SundayContext, dayOffVisual.SundayColor),
                _ => (AdditionalDayOffContext, dayOffVisual.AdditionalDayOffColor),
            };

            return (true, new WorkHourImport
            {
                Id = null,
                Name = dayOffName,
                StartTime = null,
                EndTime = null,
                Breaks = [],
                OnlyWorkTime = false,
                IsHoliday = false,
                Color = dayOffColor,
                Dates = new[] { day },
            }, null, null);
        }

        // Both times present and parsed: a plain work day with the resolved work-day color and no
        // breaks.
        return (true, new WorkHourImport
        {
            Id = null,
            Name = WorkDayContext,
            StartTime = startTime,
            EndTime = finishTime,
            Breaks = [],
            OnlyWorkTime = false,
            IsHoliday = false,
            Color = workDayColor,
            Dates = new[] { day },
        }, null, null);
    }

    /// <summary>
    /// One accepted entry: its day and the single-date WorkHourImport built for it.
    /// </summary>
    private sealed record PreparedScheduleEntry(DateTime Day, WorkHourImport WorkHour);

    /// <summary>
    /// Builds one UserWorkScheduleImportModel per ERP id, merging entries with identical
    /// definitions into a single WorkHourImport that lists all their dates in ascending order.
    /// </summary>
    private static UserWorkScheduleImportModel[] BuildImportRequest(
        Dictionary<int, List<PreparedScheduleEntry>> validEntriesByForeignId)
    {
        var importData = new List<UserWorkScheduleImportModel>(validEntriesByForeignId.Count);

        foreach (var (foreignId, entries) in validEntriesByForeignId)
        {
            // Example: Monday and Tuesday both 08:00-16:00 with the same color, plus Wednesday as
            // a Saturday-style day off, yield two hours, the first with dates Monday and Tuesday.
            // Two entries for the same day with equal definitions keep both dates.
            var hours = entries
                .GroupBy(x => new WorkHourGroupKey(
                    x.WorkHour.Name,
                    x.WorkHour.StartTime,
                    x.WorkHour.EndTime,
                    x.WorkHour.OnlyWorkTime,
                    x.WorkHour.IsHoliday,
                    x.WorkHour.Color,
                    x.WorkHour.Breaks))
                .Select(group => new WorkHourImport
                {
                    Id = null,
                    Name = group.Key.Name,
                    StartTime = group.Key.StartTime,
                    EndTime = group.Key.EndTime,
                    OnlyWorkTime = group.Key.OnlyWorkTime,
                    IsHoliday = group.Key.IsHoliday,
                    Color = group.Key.Color,
                    Breaks = group.Key.Breaks,
                    Dates = group.Select(x => x.Day).OrderBy(x => x).ToArray(),
                })
                .ToArray();

            // Skips a user without hours; every list in the dictionary has at least one entry,
            // since a list is created only when an entry is added.
            if (hours.Length == 0)
                continue;

            importData.Add(new UserWorkScheduleImportModel
            {
                ForeignId = foreignId,
                Hours = hours,
            });
        }

        return importData.ToArray();
    }

    /// <summary>
    /// Grouping key for BuildImportRequest. The default record equality would compare the Breaks
    /// array by reference, so Equals and GetHashCode are written out to compare the breaks element
    /// by element.
    /// </summary>
    private sealed record WorkHourGroupKey(
        string Name,
        TimeSpan? StartTime,
        TimeSpan? EndTime,
        bool OnlyWorkTime,
        bool IsHoliday,
        string Color,
        WorkHourBreak[] Breaks)
    {
        /// <summary>
        /// Compares every scalar field, then the two break arrays in order, using the element
        /// type's own equality; the same breaks in a different order are not equal.
        /// </summary>
        public bool Equals(WorkHourGroupKey? other)
        {
            if (other is null)
                return false;

            if (ReferenceEquals(this, other))
                return true;

            return Name == other.Name &&
                   StartTime == other.StartTime &&
                   EndTime == other.EndTime &&
                   OnlyWorkTime == other.OnlyWorkTime &&
                   IsHoliday == other.IsHoliday &&
                   Color == other.Color &&
                   Breaks.AsSpan().SequenceEqual(other.Breaks);
        }

        /// <summary>
        /// Hashes the scalar fields and then folds in each break's start and end in order, so keys
        /// that Equals treats as equal get equal hashes as long as equal breaks have equal start
        /// and end times.
        /// </summary>
        public override int GetHashCode()
        {
            var hash = HashCode.Combine(
                Name,
                StartTime,
                EndTime,
                OnlyWorkTime,
                IsHoliday,
                Color);

            foreach (var breakDefinition in Breaks)
                hash = HashCode.Combine(hash, breakDefinition.StartTime, breakDefinition.EndTime);

            return hash;
        }
    }

    /// <summary>
    /// Returns the BackgroundColor of the first day (lowest Index) of the newest PatternPeriod with
    /// this exact name, skipping temporary and ERP-temporary periods, or the fallback when no
    /// period, day or non-blank color exists.
    /// </summary>
    private async Task<string> GetPatternColorAsync(Guid companyId, string patternName, string fallbackColor, CancellationToken cancellationToken)
    {
        // Ordering by descending Id before FirstOrDefault picks the most recently created period
        // when several share a name.
        var pattern = await _context.PatternPeriods
            .AsNoTracking()
            .Where(x => x.CompanyId == companyId && !x.Temp && !x.ErpTemp)
            .Include(x => x.Days)
            .ThenInclude(x => x.PatternDay)
            .OrderByDescending(x => x.Id)
            .FirstOrDefaultAsync(x => x.Name == patternName, cancellationToken);

        var patternDay = GetFirstPatternDay(pattern);
        return string.IsNullOrWhiteSpace(patternDay?.BackgroundColor) ? fallbackColor : patternDay.BackgroundColor;
    }

    private static PatternDay? GetFirstPatternDay(PatternPeriod? pattern)
    {
        return pattern?.Days.OrderBy(x => x.Index).FirstOrDefault()?.PatternDay;
    }

    /// <summary>
    /// Text shown for an entry: the event code as entered, untrimmed, or "start -&gt; finish" with
    /// NoTimePlaceholder for blanks, e.g. "08:00 -&gt; --:--".
    /// </summary>
    private static string BuildNewValue(ScheduleDefinition schedule)
    {
        if (!string.IsNullOrWhiteSpace(schedule.EventCode))
            return schedule.EventCode!;

        var start = string.IsNullOrWhiteSpace(schedule.StartTime) ? NoTimePlaceholder : schedule.StartTime!;
        var finish = string.IsNullOrWhiteSpace(schedule.FinishTime) ? NoTimePlaceholder : schedule.FinishTime!;
        return start + " -> " + finish;
    }

    /// <summary>
    /// Classifies an entry for the report with the same precedence as the conversion: event code
    /// first, then any time, otherwise a day off.
    /// </summary>
    private static string BuildEntryType(ScheduleDefinition schedule)
    {
        if (!string.IsNullOrWhiteSpace(schedule.EventCode))
            return EntryTypeEvent;

        if (HasAnyHours(schedule))
            return EntryTypeHours;

        return EntryTypeDayOff;
    }

    /// <summary>
    /// Report label for an entry; any entry without an event code and without times is labelled
    /// AdditionalDayOffContext, whatever its weekday.
    /// </summary>
    private static string BuildContextValue(ScheduleDefinition schedule)
    {
        if (!string.IsNullOrWhiteSpace(schedule.EventCode))
            return schedule.EventCode!;

        if (HasAnyHours(schedule))
            return BuildNewValue(schedule);

        return AdditionalDayOffContext;
    }

    /// <summary>
    /// True if either time has text, so an entry with one time still counts as hours here even
    /// though the conversion rejects it.
    /// </summary>
    private static bool HasAnyHours(ScheduleDefinition schedule)
    {
        return !string.IsNullOrWhiteSpace(schedule.StartTime) || !string.IsNullOrWhiteSpace(schedule.FinishTime);
    }

    /// <summary>
    /// Adds an OK row; unset optional arguments default to MessageImported and values derived from
    /// the entry, and ContextValue and NewValue both come from BuildContextValue.
    /// </summary>
    private static void AddSuccessRow(ImportReportModel report, string? rcpCardNumber, ScheduleDefinition schedule,
        string? oldValue = null, string? message = null, string? contextValue = null,
        string? newValue = null, string? entryType = null)
    {
        report.Rows.Add(new ImportRowModel
        {
            Status = StatusOk,
            Message = message ?? MessageImported,
            EntryType = entryType ?? BuildEntryType(schedule),
            ContextValue = contextValue ?? BuildContextValue(schedule),
            RcpCardNumber = rcpCardNumber,
            DayUnixMs = schedule.Day,
            OldValue = oldValue,
            NewValue = newValue ?? BuildContextValue(schedule),
        });
    }

    /// <summary>
    /// Records a failure: raises FailedEntries by the given increment and adds an issue whose entry
    /// type, context and new value come from the entry when one is passed, or stay null when it is
    /// not.
    /// </summary>
    private static void AddFailureIssue(ImportReportModel report, string code, string message,
        string? rcpCardNumber, ScheduleDefinition? schedule = null, int failedEntriesIncrement = 1,
        string? contextValue = null, string? newValue = null, string? entryType = null)
    {
        report.Summary.FailedEntries += failedEntriesIncrement;
        report.Issues.Add(new ImportIssueModel
        {
            Code = code,
            Message = message,
            EntryType = entryType ?? (schedule == null ? null : BuildEntryType(schedule)),
            ContextValue = contextValue ?? (schedule == null ? null : BuildContextValue(schedule)),
            RcpCardNumber = rcpCardNumber,
            DayUnixMs = schedule?.Day,
            OldValue = null,
            NewValue = newValue ?? (schedule == null ? null : BuildContextValue(schedule)),
        });
    }

    /// <summary>
    /// Copies each issue into an ERROR row with the same fields, after the success rows already in
    /// Rows; with no issues, Rows is left as it is.
    /// </summary>
    private static void FinalizeReportRows(ImportReportModel report)
    {
        if (report.Issues.Count == 0)
            return;

        var errorRows = report.Issues.Select(issue => new ImportRowModel
        {
            Status = StatusError,
            Message = issue.Message,
            EntryType = issue.EntryType,
            ContextValue = issue.ContextValue,
            RcpCardNumber = issue.RcpCardNumber,
            DayUnixMs = issue.DayUnixMs,
            RowNumber = issue.RowNumber,
            OldValue = issue.OldValue,
            NewValue = issue.NewValue,
        });
        report.Rows.AddRange(errorRows);
    }
}
