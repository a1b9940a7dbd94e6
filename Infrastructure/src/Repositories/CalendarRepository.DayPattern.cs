/*
 * Creates and edits a company's day and period patterns through the shared EF context, and sends a
 * change signal to the company's SignalR connections. Each create or update first rejects a null
 * Name, and updates also refuse a pattern that belongs to another company. Nothing here saves: the
 * added or edited entities stay tracked in _context, so a save must follow these calls. Updating a
 * day pattern also copies its shortcut and display flags onto same-named patterns whose content
 * hash matches.
 */
using Application.Controllers.Resources;
using Application.CaApplication.Reports.Queries.GetCreateReportViewModel;
using Application.Core.Models.Dto;
using Domain;
using Domain.Enums;
using Domain.Helpers;
using Microsoft.AspNetCore.SignalR;
using Microsoft.EntityFrameworkCore;
using System.Data;

namespace Infrastructure.Repositories;

internal sealed partial class CalendarRepository
{
    public async Task UpdateDayPattern(UpdateDayPatternModel model, Guid companyId)
    {
        if (model.Name is null)
            throw new NoNullAllowedException(nameof(model.Name));

        // A missing id throws ArgumentOutOfRangeException. TimeDefinitions are loaded so that the
        // Clear below empties the loaded collection before the mapper refills it.
        var pattern = await _context.PatternDays.Include(c => c.TimeDefinitions).FirstOrDefaultAsync(c => c.Id == model.Id)
                      ?? throw new ArgumentOutOfRangeException("pattern");

        // A pattern of another company is refused with a plain Exception carrying Forbid, before
        // anything is changed.
        if (pattern.CompanyId != companyId)
            throw new Exception("Forbid");

        pattern.TimeDefinitions.Clear();
        PatternDayMapper.ApplyUpdate(pattern, model);

        // The hash is taken from ErpTempShallowClone(true), not from the tracked entity. It is
        // compared with the plain GetHashCode of this company's other patterns that have the same
        // name.
        var candidatePatternDayHash = pattern
            .ErpTempShallowClone(true)
            .GetHashCode();
        var sameDefinitions = await _context.PatternDays
            .Include(x => x.TimeDefinitions)
            .Where(x => x.Name == pattern.Name && x.CompanyId == companyId && x.Id != pattern.Id)
            .ToArrayAsync();
        // Only patterns whose hash equals the candidate's take over its shortcut and three flags.
        // The edited pattern itself is excluded by the Id filter above.
        foreach (var patternDay in sameDefinitions.Where(x => x.GetHashCode() == candidatePatternDayHash))
        {
            patternDay.UniqueShortcut = pattern.UniqueShortcut;
            patternDay.Sunday = pattern.Sunday;
            patternDay.Holiday = pattern.Holiday;
            patternDay.ShowOnAdditional = pattern.ShowOnAdditional;
        }
    }

    public async Task<PatternPeriod> AddToDatabasePeriodPattern(CreatePeriodPatternModel model, Guid companyId)
    {
        if (model.Name is null)
            throw new NoNullAllowedException(nameof(model.Name));

        var pattern = new PatternPeriod(companyId);
        PeriodPatternMapper.ApplyUpdate(pattern, model);
        await _context.PatternPeriods.AddAsync(pattern);
        return pattern;
    }

    public async Task<int> UpdatePeriodPattern(UpdatePeriodPatternModel model, Guid companyId)
    {
        if (model.Name is null)
            throw new NoNullAllowedException(nameof(model.Name));

        var pattern =
            await _context.PatternPeriods.Include(c => c.Days).FirstOrDefaultAsync(c => c.Id == model.Id);
        if (pattern == null)
            throw new ArgumentOutOfRangeException(nameof(pattern));

        if (pattern.CompanyId != companyId)
            throw new Exception("Forbid");

        pattern.Days.Clear();
        PeriodPatternMapper.ApplyUpdate(pattern, model);
        return pattern.Id;
    }

    public async Task<PatternDay> AddToDatabaseDayPattern(CreateDayPatternModel model, Guid companyId)
    {
        if (model.Name is null)
            throw new NoNullAllowedException(nameof(model.Name));

        var pattern = new PatternDay(companyId);
        PatternDayMapper.ApplyUpdate(pattern, model);
        await _context.PatternDays.AddAsync(pattern);
        return pattern;
    }

    public async Task NotifyDayPatternListeners(Guid companyId)
    {
        // Connections are looked up under the company id as a string, so only that company's
        // clients receive the argument-less day_pattern_changed message.
        var connectionIds = _hub.GetConnections(companyId.ToString()).Select(c => c.ConnectionId).ToList();
        await _hub.Clients.Clients(connectionIds).SendAsync("day_pattern_changed");
    }
}
