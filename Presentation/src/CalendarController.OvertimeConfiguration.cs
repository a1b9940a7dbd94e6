/*
 * Returns the overtime configuration of the company given by GuidCompanyId to the client. The
 * single action reads the matching row without change tracking and reshapes it into an anonymous
 * object, with the start date turned into a Unix timestamp. It also attaches up to three linked
 * applications, one each for days, hours and holiday hours, each carrying its id, name, color and
 * icon.
 */
using Domain.Helpers;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using Microsoft.EntityFrameworkCore;

namespace Presentation.Controllers
{
    [Authorize]
    public partial class CalendarController : CoreController
    {
        /// <summary>
        /// Guarded only by the class-level Authorize attribute and takes no parameters, so the
        /// company comes entirely from GuidCompanyId on the base controller.
        /// </summary>
        public async Task<IActionResult> Configuration()
        {
            // Each application block is built only when its id column has a value, so an unset
            // link appears as null in the response instead of an object with empty fields;
            // projecting with Select also limits the query to the listed columns.
            var configuration =
                await _context.CompanyOvertimeConfigurations
                    .AsNoTracking()
                    .Where(overtimeConfiguration => overtimeConfiguration.CompanyId == GuidCompanyId)
                    .Select(overtimeConfiguration =>
                        new
                        {
                            overtimeConfiguration.TypeOfBillingPeriodElementId,
                            overtimeConfiguration.TypeOfBillingPeriodParentId,
                            overtimeConfiguration.OvertimeTolerance,
                            StartDate = overtimeConfiguration.StartDate.ToUnixTimestamp(),
                            overtimeConfiguration.ClosurePeriod,
                            overtimeConfiguration.CalculationType,
                            overtimeConfiguration.AlwaysAsOwner,
                            DaysCollectApplication = overtimeConfiguration.DayCollectApplicationId.HasValue
                            ? new
                            {
                                Id = overtimeConfiguration.DayCollectApplication.Id,
                                Name = overtimeConfiguration.DayCollectApplication.Name,
                                Color = overtimeConfiguration.DayCollectApplication.Color,
                                Icon = overtimeConfiguration.DayCollectApplication.Icon
                            }
                            : null,
                            HoursCollectApplication = overtimeConfiguration.HourCollectApplicationId.HasValue
                            ? new
                            {
                                Id = overtimeConfiguration.HourCollectApplication.Id,
                                Name = overtimeConfiguration.HourCollectApplication.Name,
                                Color = overtimeConfiguration.HourCollectApplication.Color,
                                Icon = overtimeConfiguration.HourCollectApplication.Icon
                            }
                            : null,
                            HolidayHourCollectApplication = overtimeConfiguration.HolidayHourCollectApplicationId.HasValue
                            ? new
                            {
                                Id = overtimeConfiguration.HolidayHourCollectApplication.Id,
                                Name = overtimeConfiguration.HolidayHourCollectApplication.Name,
                                Color = overtimeConfiguration.HolidayHourCollectApplication.Color,
                                Icon = overtimeConfiguration.HolidayHourCollectApplication.Icon
                            }
                            : null,
                        })
                    .FirstOrDefaultAsync();

            // When the company has no configuration row, FirstOrDefaultAsync yields null and that
            // null is what Ok passes on as the response value.
            return Ok(configuration);
        }
    }
}
