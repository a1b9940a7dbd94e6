/*
 * Reads per-user schedule rounding settings from the HR component tables through IAppDbContext,
 * without writing anything. Both methods map the ScheduleRoundingType to an HR element id and find
 * the company's component for that element, unless the second method is given a component id. They
 * then load the user value rows whose ParentId is that component. The first method returns the raw
 * rows for several users as dated ranges; the second keeps only rows in force on one day and turns
 * them into step and rounding-type pairs.
 */
using Application.Abstractions;
using Application.Core.Helpers;
using Application.Core.Repositories.Calendar;
using Domain;
using Domain.Abstractions;
using Domain.Enums;
using static Domain.Helpers.Constants;
using Domain.WorkTimes;
using Microsoft.EntityFrameworkCore;

namespace Infrastructure.Repositories
{
    internal sealed class HrRoundingRepository : IHrRoundingRepository
    {
        private readonly IAppDbContext _context;

        public HrRoundingRepository(IAppDbContext context)
        {
            _context = context;
        }

        /// <summary>
        /// Returns null, not an empty list, when userIds is empty or the company has no component
        /// for this element. Step is true for a row without a dictionary value, and Value takes the
        /// dictionary text when there is one and otherwise the row's own text.
        /// </summary>
        public async Task<List<ScheduleRoundingUserOptionsRange>> GetUserRoundingOptions(Guid companyId, ICollection<string> userIds, ScheduleRoundingType type)
        {
            if(userIds.Count == 0)
                return null;

            var elementId = HrElements.GetRoundingElementId(type);

            // With no ordering, if several components match the element and company, the database
            // decides which one is taken.
            var id = (await _context.HrComponents
                .Select(c => new
                {
                    c.CompanyId,
                    c.Name,
                    c.Id,
                    c.ElementId
                })
                .FirstOrDefaultAsync(c => c.ElementId == elementId && c.CompanyId == companyId))?.Id;

            if(id == null)
                return null;

            var result = new List<ScheduleRoundingUserOptionsRange>();

            // userIds.Contains runs in the query, so only rows for the requested users are loaded.
            var options = await _context.HrComponentUserValue
                .Select(c => new
                {
                    c.Guid,
                    c.HrComponentUser.ApplicationUserId,
                    c.StartDate,
                    c.EndDate,
                    c.ParentId,
                    c.Value,
                    c.HrComponentDictionaryValueId,
                    DictionaryValue = c.HrComponentDictionaryValueId.HasValue ? c.HrComponentDictionaryValue.Value : null
                })
                .Where(c => c.ParentId == id && userIds.Contains(c.ApplicationUserId))
                .ToListAsync();

            // Looping over userIds groups the output by user in the caller's order; a user id
            // listed twice gets its rows added twice.
            foreach(var userId in userIds)
            {
                options
                    .Where(c =>
                        c.ApplicationUserId == userId)
                    .ToList()
                    .ForEach(option =>
                    {
                        result.Add(
                            new ScheduleRoundingUserOptionsRange()
                                {
                                    UserId = userId,
                                    StartDate = option.StartDate,
                                    EndDate = option.EndDate,
                                    Step = !option.HrComponentDictionaryValueId.HasValue,
                                    Value = option.DictionaryValue ?? option.Value,
                                    Guid = option.Guid
                                }
                        );
                    });
            }

            return result;
        }

        /// <summary>
        /// Always returns a list, empty for a blank userId or a missing component. A non-null
        /// hrComponentId skips the component lookup.
        /// </summary>
        public async Task<List<ScheduleRoundingUserOptions>> GetUserRoundingOptions(Guid companyId, string userId, DateTime date, ScheduleRoundingType type, int? hrComponentId = null)
        {
            var result = new List<ScheduleRoundingUserOptions>();

            if(string.IsNullOrWhiteSpace(userId))
                return result;

            var elementId = HrElements.GetRoundingElementId(type);

            if(hrComponentId == null)
            {
                hrComponentId = (await _context.HrComponents
                    .Select(c => new
                    {
                        c.CompanyId,
                        c.Name,
                        c.Id,
                        c.ElementId
                    })
                    .FirstOrDefaultAsync(c => c.ElementId == elementId && c.CompanyId == companyId))?.Id;
            }

            if (hrComponentId == null)
            {
                return new List<ScheduleRoundingUserOptions>();
            }

            // Dropping the time of day lets a row whose EndDate is midnight of that day still
            // match EndDate >= date.
            date = date.Date;

            // A row applies when each bound it has includes the day: a null StartDate is open to
            // the past and a null EndDate to the future. For example, start 1 March with no end
            // matches 5 March but not 28 February.
            var options = await _context.HrComponentUserValue
                .Select(c => new
                {
                    c.HrComponentUser.ApplicationUserId,
                    c.StartDate,
                    c.EndDate,
                    c.ParentId,
                    c.Value,
                    c.Guid,
                    c.HrComponentDictionaryValueId,
                    DictionaryValue = c.HrComponentDictionaryValueId.HasValue ? c.HrComponentDictionaryValue.Value : null
                })
                .Where(c => c.ParentId == hrComponentId && c.ApplicationUserId == userId)
                .Where(c =>
                    c.EndDate == null && c.StartDate != null && c.StartDate <= date ||
                    c.EndDate == null && c.StartDate == null ||
                    c.EndDate != null && c.StartDate == null && c.EndDate >= date ||
                    c.EndDate != null && c.StartDate != null && c.StartDate <= date && c.EndDate >= date
                )
                .ToListAsync();

            // Rows with the same Guid and dates form one setting: a plain row holds the step and a
            // dictionary row holds the rounding kind.
            foreach (var key in options.Select(c => c.Guid).Distinct().ToList())
            {
                var groupedOptions = options
                    .Where(c => c.Guid == key)
                    .GroupBy(c => new
                    {
                        c.StartDate,
                        c.EndDate,
                    })
                    .ToList();

                foreach (var option in groupedOptions)
                {
                    // Only the first row of each kind in a group is used; any further rows are
                    // ignored.
                    var value = option.FirstOrDefault(c => !c.HrComponentDictionaryValueId.HasValue)?.Value;
                    var range = option.FirstOrDefault(c => c.HrComponentDictionaryValueId.HasValue)?.DictionaryValue;

                    // A setting is dropped unless both parts are present and the step parses as an
                    // int; "15" gives step 15, while "15 min" gives nothing.
                    if (!String.IsNullOrWhiteSpace(value) && !String.IsNullOrWhiteSpace(range))
                    {
                        if(int.TryParse(value, out var step))
                        {
                            var roundingType = ScheduleRoundingTypeMapper.MapRoundingType(range);

                            // Kinds that map to WorkTimeRounding.None add no entry.
                            if (roundingType != WorkTimeRounding.None)
                            {
                                result.Add(
                                    new ScheduleRoundingUserOptions()
                                    {
                                        Step = step,
                                        Type = roundingType,
                                    }
                                );
                            }
                        }
                    }
                }
            }

            return result;
        }
    }
}
