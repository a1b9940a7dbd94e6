/*
 * Closes a user's open work time from a mobile clock-out and provides two lookups used around it.
 * ExitSmart first validates the user's position and a tolerance rule, then closes the most recent
 * open entry from today or yesterday. It records the end time, rounding, a change-history entry
 * and the end coordinates, and returns the changed entity without saving it here. The other
 * methods merge company and per-user coordinates and read a company's reminder settings with one
 * raw SQL query.
 */
using Application.Controllers.Resources;
using Application.Core.Helpers.Exceptions;
using Application.Core.Repositories.Calendar;
using Domain;
using Domain.Helpers;
using Domain.WorkTimes;
using Microsoft.EntityFrameworkCore;

namespace Infrastructure.Repositories;

internal sealed partial class WorkTimeRepository : IWorkTimeRepository
{
    public async Task<WorkTime?> ExitSmart(string userId, Guid companyId, ExitSmartModel model)
    {
        await EnsureUserLocationValidated(userId, companyId, model.Latitude, model.Longitude);
        // One truncated timestamp feeds the tolerance check, the day filter and EndDate, so all
        // three agree.
        var now = DateTime.Now.TruncateSeconds();
        
        var result = await CanExitSmartTolerance(companyId, userId, now, model.Type);
        if (!result)
            throw new ToleranceWorkTimeException(now, userId);

        // Yesterday is included so a shift started before midnight can still be closed, e.g. at
        // 00:30 on the 2nd an open entry dated the 1st matches; the highest Id wins if several
        // match.
        var lastWorkTime = await _context.WorkTimes.OrderByDescending(c => c.Id).FirstOrDefaultAsync(c =>
            c.EndDate == null && c.UserId == userId && (c.Day.Date == now.Date || c.Day.Date == now.Date.AddDays(-1)) &&
            c.CompanyId == companyId);

        // Null here means no open entry, even though the location and tolerance checks already
        // passed.
        if (lastWorkTime == null)
            return null;

        lastWorkTime.EndDate = now;
        lastWorkTime.Origin = WorkTimeOrigin.Mobile;
        lastWorkTime.LastModified = DateTime.Now;

        await RoundHours(lastWorkTime);
        
        // This entry is built after RoundHours, so it records the start and end values as they
        // stand after that call.
        lastWorkTime.ChangeHistories.Add(new WorkTimeChangeHistory
        {
            EntranceBefore = lastWorkTime.StartDateOriginal?.TimeOfDay,
            EntranceAfter = lastWorkTime.StartDate?.TimeOfDay,
            UserId = userId,
            ExitAfter = lastWorkTime.EndDate?.TimeOfDay,
            OriginalExit = lastWorkTime.EndDateOriginal?.TimeOfDay
        });
        
        lastWorkTime.EndLatitude = model.Latitude;
        lastWorkTime.EndLongitude = model.Longitude;

        return lastWorkTime;
    }

    public async Task<List<Domain.Common.Coordinates>> GetLocaclizationAndUserLocations(Guid companyId, string userId)
    {
        List<Domain.Common.Coordinates> l = [];
        var localizations = await _context.CompanyLocalizations.Where(c => c.CompanyId == companyId)
            .Select(c => c.ToCoordinates()).ToListAsync();

        // Per-user points get a constant 500 as the third Coordinates argument, unlike company
        // points built by ToCoordinates.
        var locations = await _context.ApplicationUserLocations
            .Where(c => c.UserId == userId && c.CompanyId == companyId).Select(c =>
                new Domain.Common.Coordinates(c.Latitude, c.Longitude, 500)).ToListAsync();

        // Company localizations come first in the result, followed by the user's own locations.
        l.AddRange(localizations);
        l.AddRange(locations);
        return l;
    }

    public async Task<GetOpenedWorkTimesMailReminderConfigurationResource>
        GetConfigurationForOpenedWorkTimesMailReminder(
            Guid companyId)
    {
        var result = await WithConnection(async connection =>
        {
            // QueryFirstAsync throws when no company row matches. The ARRAY subquery yields an
            // empty array when the company has no worker settings.
            return await connection.QueryFirstAsync<(Guid, bool, int, int, List<int>)>(
                """
                 SELECT c."Id",
                        c."SendWorkTimeMailReminderAfterMidnight",
                        c."SendWorkTimeMailReminderAfterMidnightValueInMinutes",
                        c."AutomateDayClosingSchedulingMaxPastDays",
                       ARRAY(SELECT wtcs."Value"
                             FROM "WorkerCompanySettings" AS wcs
                                      INNER JOIN dbo."WorkTimeColorSchemes" AS wtcs ON wcs."WorkTimeColorSchemeId" = wtcs."Id"
                             WHERE wcs."CompanyId" = @companyId)  AS "WorkTimeColorSchemeIds"
                 FROM dbo."Companies" AS c
                 WHERE c."Id" = @companyId
                 """,
                new { companyId });
        });
        return result.Map();
    }
}
