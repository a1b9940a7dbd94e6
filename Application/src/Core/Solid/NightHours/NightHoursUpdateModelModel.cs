/*
 * Night-hours settings with start and end as strings;
 * NightHoursConfigurationCacheModel.CreateUpdateModel converts them to TimeSpan values.
 */
using Application.Controllers.Resources;
using Domain.Enums;

namespace Application.Core.Solid.NightHours;

public class NightHoursUpdateModelModel
{
    public string Start { get; set; }
    public string End { get; set; }
    public NightHoursExportType Mode { get; set; }
    public HrElementDefinitionResource DefinitionElementConfig { get; set; }
}
