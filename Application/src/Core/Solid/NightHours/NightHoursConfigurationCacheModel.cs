/*
 * Holds a company's night-hours settings: the window start and end, the export type and an element
 * definition. CreateUpdateModel converts the string times of an update model and falls back to the
 * default start or end whenever TryToTimeSpan returns null. CreateDefault sets only the default
 * window and export type, so CompanyId stays Guid.Empty and DefinitionElementConfig stays null.
 */
using Application.Controllers.Resources;
using Domain.Enums;
using Domain.Helpers;

namespace Application.Core.Solid.NightHours;

public class NightHoursConfigurationCacheModel
{
    public Guid CompanyId { get; set; }
    public TimeSpan Start { get; set; }
    public TimeSpan End { get; set; }
    public NightHoursExportType ExportType { get; set; }
    public HrElementDefinitionResource DefinitionElementConfig { get; set; }

    /// <summary>
    /// Each time falls back on its own, so a valid start paired with an unconvertible end keeps the
    /// given start.
    /// </summary>
    public static NightHoursConfigurationCacheModel CreateUpdateModel(NightHoursUpdateModelModel model, Guid companyId)
    {
        return new NightHoursConfigurationCacheModel
        {
            Start = model.Start.TryToTimeSpan() ?? Constants.NightDefaults.DefaultNightHourStart,
            End = model.End.TryToTimeSpan() ?? Constants.NightDefaults.DefaultNightHourEnd,
            ExportType = model.Mode,
            DefinitionElementConfig = model.DefinitionElementConfig,
            CompanyId = companyId
        };
    }

    public static NightHoursConfigurationCacheModel CreateDefault()
    {
        return new NightHoursConfigurationCacheModel
        {
            Start = Constants.NightDefaults.DefaultNightHourStart,
            End = Constants.NightDefaults.DefaultNightHourEnd,
            ExportType = Constants.NightDefaults.DefaultExportType
        };
    }
}
