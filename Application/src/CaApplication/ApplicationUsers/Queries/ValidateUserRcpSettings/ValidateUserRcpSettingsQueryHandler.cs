/*
 * Checks a user's entrance and exit clock times against a fixed 08:00–16:00 reference schedule by
 * applying the rounding options that apply to that user. Handle needs a company for the current
 * user. It parses the time strings and loads the entrance and exit option lists for the company,
 * user and current moment. It then drops inactive options and sends each given side through
 * ApplyOptions, where the first option that rounds decides the result. The raw and corrected
 * times, the chosen rounding, the option source and counts, and the formatted schedule all go into
 * the DTO.
 */
using Application.Abstractions;
using Application.Core.Helpers;
using Application.Core.Services;
using Domain.Abstractions;
using Domain.Common;
using Domain.TempAbstractions.Messaging;
using Domain.WorkTimes;
using System.Net;

namespace Application.CaApplication.ApplicationUsers.Queries.ValidateUserRcpSettings;

public sealed class ValidateUserRcpSettingsQueryHandler(
    ICurrentUserService currentUserService,
    IRoundingOptionsProvider roundingOptionsProvider,
    IDateTime dateTime)
    : IQueryHandler<ValidateUserRcpSettingsQuery, ValidateUserRcpSettingsDto>
{
    private readonly ICurrentUserService _currentUserService = currentUserService;
    private readonly IRoundingOptionsProvider _roundingOptionsProvider = roundingOptionsProvider;
    private readonly IDateTime _dateTime = dateTime;

    public async Task<Result<ValidateUserRcpSettingsDto>> Handle(
        ValidateUserRcpSettingsQuery request,
        CancellationToken cancellationToken)
    {
        // The company id is needed for the rounding lookup, so the handler fails before any
        // parsing when there is none.
        if (_currentUserService.CompanyId is not { } companyId)
        {
            return Result.Failure("Company not found.", HttpStatusCode.BadRequest);
        }

        var hasEntrance = TryParseTime(request.EntranceTime, out var entranceTime);
        var hasExit = TryParseTime(request.ExitTime, out var exitTime);

        // TryParseTime returns false both for blank and for malformed text. This check rejects
        // only malformed text, so a blank side is simply skipped.
        if (!hasEntrance && !string.IsNullOrWhiteSpace(request.EntranceTime))
        {
            return Result.Failure("Invalid entrance time format. Use HH:mm.", HttpStatusCode.BadRequest);
        }

        if (!hasExit && !string.IsNullOrWhiteSpace(request.ExitTime))
        {
            return Result.Failure("Invalid exit time format. Use HH:mm.", HttpStatusCode.BadRequest);
        }

        // Reached when both sides are blank, because a malformed side has already returned.
        if (!hasEntrance && !hasExit)
        {
            return Result.Failure("At least one time (entrance or exit) is required.", HttpStatusCode.BadRequest);
        }

        // Reference schedule.
        var scheduleEntrance = new TimeSpan(8, 0, 0);
        var scheduleExit = new TimeSpan(16, 0, 0);

        // Settings are resolved for the current moment, not for a date taken from the request.
        var rounding = await _roundingOptionsProvider.GetOptionsPairWithSourceAsync(companyId, request.UserId, _dateTime.Now);

        // Options of type None or with a step of zero or less are dropped. The counts in the DTO
        // describe these filtered lists.
        var entranceOptions = rounding.EntranceOptions.Where(option => option.Type != WorkTimeRounding.None && option.Step > 0).ToList();
        var exitOptions = rounding.ExitOptions.Where(option => option.Type != WorkTimeRounding.None && option.Step > 0).ToList();

        string? correctedEntrance = null;
        string? rawEntrance = null;
        var anyEntranceRounding = false;
        WorkTimeRounding? entranceRounding = null;
        int? entranceLength = null;

        if (hasEntrance)
        {
            var result = ApplyOptions(scheduleEntrance, entranceTime, entranceOptions);
            rawEntrance = request.EntranceTime;
            correctedEntrance = FormatTime(result.CorrectedTime);
            anyEntranceRounding = result.Applied;
            entranceRounding = result.AppliedType;
            entranceLength = result.AppliedLength;
        }

        string? correctedExit = null;
        string? rawExit = null;
        var anyExitRounding = false;
        WorkTimeRounding? exitRounding = null;
        int? exitLength = null;

        if (hasExit)
        {
            var result = ApplyOptions(scheduleExit, exitTime, exitOptions);
            rawExit = request.ExitTime;
            correctedExit = FormatTime(result.CorrectedTime);
            anyExitRounding = result.Applied;
            exitRounding = result.AppliedType;
            exitLength = result.AppliedLength;
        }

        // The same rounding.Source is reported for the entrance and the exit side.
        return Result.Success(new ValidateUserRcpSettingsDto(
            rawEntrance,
            correctedEntrance,
            anyEntranceRounding,
            entranceRounding,
            entranceLength,
            rounding.Source,
            entranceOptions.Count,
            rawExit,
            correctedExit,
            anyExitRounding,
            exitRounding,
            exitLength,
            rounding.Source,
            exitOptions.Count,
            FormatTime(scheduleEntrance),
            FormatTime(scheduleExit)));
    }

    /// <summary>
    /// Options are tried in list order, and the first one whose TryRound succeeds wins. With no
    /// match, or an empty list, the input comes back unchanged with Applied false and a null type
    /// and length.
    /// </summary>
    private static (TimeSpan CorrectedTime, bool Applied, WorkTimeRounding? AppliedType, int? AppliedLength) ApplyOptions(
        TimeSpan schedule,
        TimeSpan input,
        IReadOnlyList<ScheduleRoundingUserOptions> options)
    {
        TimeSpan corrected;

        foreach (var option in options)
        {
            if (WorkTimeRoundingCalculator.TryRound(schedule, input, option.Type, option.Step, out corrected))
            {
                return (corrected, true, option.Type, option.Step);
            }
        }

        return (input, false, null, null);
    }

    private static bool TryParseTime(string? value, out TimeSpan parsed)
    {
        parsed = default;

        if (string.IsNullOrWhiteSpace(value))
        {
            return false;
        }

        // "08:30" matches the first pattern; "8:30" fails it because hh needs two digits, and the
        // second pattern accepts it.
        return TimeSpan.TryParseExact(value, @"hh\:mm", null, out parsed) || TimeSpan.TryParseExact(value, @"h\:mm", null, out parsed);
    }

    /// <summary>
    /// Pads the hours to two digits, so a parsed "8:05" is shown as "08:05".
    /// </summary>
    private static string FormatTime(TimeSpan value)
        => value.ToString(@"hh\:mm");
}
