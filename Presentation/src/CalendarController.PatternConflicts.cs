/*
 * Lists the given users' pattern-period assignments in the caller's company that overlap a date
 * range, with a display name for each pattern and for each user and creator. Overlapping
 * assignments are loaded first. Their pattern ids and user ids then drive a pattern-name query and
 * one cached user lookup. One response row is built per assignment.
 */
using Application.Controllers.Resources;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Caching.Memory;
using Domain.Enums;
using Domain.Helpers;

namespace Presentation.Controllers
{
    [Authorize]
    public partial class CalendarController : CoreController
    {
        [HttpGet("has-conflicts")]
        public async Task<List<PatternPeriodConflictResponse>> HasConflicts(
            [FromQuery] PatternPeriodConflictResource model)
        {
            DateTime startDate = model.StartDate.ToDateTime(), endDate = model.EndDate.ToDateTime();

            Guid companyId = GuidCompanyId;

            // Three overlap cases: the assignment covers the whole range, starts inside it, or
            // ends inside it. An open-ended assignment (null EndDate) covers the whole range when it
            // starts before it, and otherwise matches when it starts inside the range.
            var user = await _context.PatternPeriodApplicationUser.AsNoTracking().Where(c =>
                    model.UserIds.Contains(c.UserId) && c.PatternPeriod.CompanyId == companyId && (
                        c.StartDate <= startDate && (c.EndDate == null || c.EndDate >= endDate) ||
                        (c.StartDate >= startDate && c.StartDate <= endDate) ||
                        (c.EndDate >= startDate && c.EndDate <= endDate)
                    ))
                .ToListAsync();

            // Distinct so each pattern and user id is queried only once.
            var definitionIds = user.Select(c => c.PatternPeriodId).Distinct().ToList();
            var userIds = user.Select(c => c.UserId).Distinct().ToList();

            // Creators are added to the same list so that the single cache lookup below also
            // returns their names. A creator who is also an assignee is listed twice.
            userIds.AddRange(user.Where(c => c.CreatedBy != null).Select(c => c.CreatedBy!).Distinct());

            // If no company row matches, FirstOrDefaultAsync yields the enum's default value.
            IntegratorType integratorType = await _context.Companies.Where(x => x.Id == GuidCompanyId)
                .Select(x => x.IntegratorType).FirstOrDefaultAsync();

            List<(int Id, string Name)> definitions;
            // Under this condition a pattern name also shows the hours of its first day.
            if (_erpSystemSettings.Distribution == ErpDistribution.New || integratorType == IntegratorType.Erp)
            {
                // Takes the first day by Index and that day's first time definition by Index. The
                // result is the plain name when there is no day, the day is off, or it has no
                // definition. Otherwise it is the name plus start and end times, or the name plus
                // the work duration when OnlyWorkTime is set and WorkTimeTicks has a value. With
                // OnlyWorkTime set and no ticks, the plain name is used.
                definitions = await _context.PatternPeriods.Where(c => definitionIds.Contains(c.Id))
                    .Select(c => new
                    {
                        c.Id,
                        c.Name,
                        Day = c.Days.OrderBy(d => d.Index).Select(d => new
                        {
                            d.PatternDay.DayOff,
                            TimeDefinition = d.PatternDay.TimeDefinitions.OrderBy(t => t.Index).Select(t => new
                            {
                                t.OnlyWorkTime, t.StartTime, t.EndTime, t.WorkTimeTicks
                            }).FirstOrDefault()
                        }).FirstOrDefault()
                    })
                    .Select(c => ValueTuple.Create(c.Id,
                        c.Day == null || c.Day.DayOff || c.Day.TimeDefinition == null
                            ? c.Name
                            : !c.Day.TimeDefinition.OnlyWorkTime
                                ? $"{c.Name}: {c.Day.TimeDefinition.StartTime.ToShortTime()} - {c.Day.TimeDefinition.EndTime.ToShortTime()}"
                                : c.Day.TimeDefinition.WorkTimeTicks.HasValue
                                    ? $"{c.Name}: {TimeSpan.FromTicks(c.Day.TimeDefinition.WorkTimeTicks.Value).ToShortTime()}"
                                    : c.Name))
                    .ToListAsync();
            }
            else
            {
                // The other settings use the plain pattern names only.
                definitions = await _context.PatternPeriods.Where(c => definitionIds.Contains(c.Id))
                    .Select(c => new ValueTuple<int, string>(c.Id, c.Name))
                    .ToListAsync();
            }

            var users = _cache.GetShortUsers(companyId, userIds, false, false)
                .Select(c => new { c.Id, c.DisplayName }).ToList();

            // A user with several overlapping assignments yields several rows. A pattern id
            // missing from definitions gives the default tuple, so Name is null. Unknown users
            // show "-", while a null CreatedBy stays null.
            var result = user.Select(c => new PatternPeriodConflictResponse
            {
                Guid = c.Guid,

                DefinitionId = c.PatternPeriodId,
                Name = definitions.FirstOrDefault(d => d.Id == c.PatternPeriodId).Name,

                UserId = c.UserId,
                DisplayName = users.FirstOrDefault(u => u.Id == c.UserId)?.DisplayName ?? "-",

                StartDate = c.StartDate.ToUnixTimestamp(),
                EndDate = c.EndDate?.ToUnixTimestamp(),

                CreatedDate = c.CreatedDate.ToUnixTimestamp(),
                CreatedBy = c.CreatedBy == null ? null : users.FirstOrDefault(u => u.Id == c.CreatedBy)?.DisplayName ?? "-",
            }).ToList();

            // Empty when no assignment overlaps the range.
            return result;
        }
    }
}
