/*
 * Request shape pairing user ids with schedule hour entries, and both lists default to empty.
 */
using System.Collections.Generic;

namespace Application.Controllers.Resources;

public class PatternPeriodChangeHoursModel
{
    public List<string>            UserIds { get; set; } = [];
    public List<ScheduleHoursModel> Hours    { get; set; } = [];
}
