/*
 * Decides whether a presence-type clock-in or clock-out time is acceptable under the company's
 * tolerance rounding. Both methods follow the same path: non-presence types pass at once, and the
 * company's tolerance settings are read. Rounding options are then fetched, and the day's
 * scheduled start or end is compared with the recorded time through Round, once per option. A
 * missing rule or empty option list accepts the time, while a missing schedule rejects it.
 */
using System.Linq.Expressions;
using Application.Core.Helpers;
using Application.Core.Repositories.Calendar;
using AutoMapper;
using DevExtreme.AspNet.Data;
using Domain;
using Domain.Enums;
using Domain.Helpers;
using Microsoft.EntityFrameworkCore;

namespace Infrastructure.Repositories;

internal sealed partial class WorkTimeRepository : IWorkTimeRepository
{
    public async Task<bool> IsRoundedEntrance(Guid companyId, WorkTimeType type, DateTime entranceDateTime,
        string userId)
    {
        // Non-presence work types are outside tolerance rules, so they are always accepted.
        if (type.IsPresenceWorkType() == false)
        {
            return true;
        }

        // Only checks that a calendar result exists for the clock-in date. The schedule actually
        // compared below is read for that same date.
        var calendarDay = await _calendarDayService.GetList(entranceDateTime.Date, entranceDateTime.Date, userId,
            companyId);
        if (calendarDay is null)
        {
            return false;
        }

        // FirstAsync throws if no company has this id, so callers must pass an existing company.
        var company = await _context.Companies.Select(c =>
                new
                {
                    c.Id,
                    c.WorkTimeToleranceEntranceElementId,
                    c.WorkTimeTolerancePresenceTypeEnabled
                })
            .FirstAsync(c => c.Id == companyId);
        // With no entrance tolerance element, or with presence tolerance switched off, no rule
        // applies and the entrance is accepted.
        if (company.WorkTimeToleranceEntranceElementId is null ||
            company.WorkTimeTolerancePresenceTypeEnabled == false)
        {
            return true;
        }

        // Options are resolved for the current local time, not for entranceDateTime.
        var roundingOptions = await _roundingOptionsProvider.GetOptionsAsync(companyId, userId,
            DateTime.Now, ScheduleRoundingType.Entrance, company.WorkTimeToleranceEntranceElementId);
        if (roundingOptions.Count == 0)
        {
            return true;
        }

        var day = await _calendarDayService.Get(entranceDateTime.Date, userId, companyId);

        // Without a scheduled start there is nothing to compare against, so the entrance is
        // rejected rather than accepted.
        if (day?.ScheduleStart is null)
        {
            return false;
        }

        // The first option whose type and step make Round report a match accepts the entrance; the
        // rounded value itself is discarded.
        foreach (var option in roundingOptions)
        {
            if (Round(day.ScheduleStart.Value.TimeOfDay, entranceDateTime.TimeOfDay, option.Type, option.Step, out _))
            {
                return true;
            }
        }

        return false;
    }

    public async Task<bool> IsRoundedExit(Guid companyId, WorkTimeType type, DateTime exitDateTime,
        string userId)
    {
        if (type.IsPresenceWorkType() == false)
        {
            return true;
        }

        // Unlike IsRoundedEntrance, no calendar-list check precedes this lookup.
        var company = await _context.Companies.Select(c =>
                new
                {
                    c.Id,
                    c.WorkTimeToleranceExitElementId,
                    c.WorkTimeTolerancePresenceTypeEnabled
                })
            .FirstAsync(c => c.Id == companyId);
        if (company.WorkTimeToleranceExitElementId is null || company.WorkTimeTolerancePresenceTypeEnabled == false)
        {
            return true;
        }

        var roundingOptions = await _roundingOptionsProvider.GetOptionsAsync(companyId, userId,
            DateTime.Now, ScheduleRoundingType.Exit, company.WorkTimeToleranceExitElementId);
        if (roundingOptions.Count == 0)
        {
            return true;
        }

        var day = await _calendarDayService.Get(exitDateTime.Date, userId, companyId);

        // A day with no scheduled end rejects the exit.
        if (day?.ScheduleEnd is null)
        {
            return false;
        }

        foreach (var option in roundingOptions)
        {
            if (Round(day.ScheduleEnd.Value.TimeOfDay, exitDateTime.TimeOfDay, option.Type, option.Step, out _))
            {
                return true;
            }
        }

        return false;
    }
}
