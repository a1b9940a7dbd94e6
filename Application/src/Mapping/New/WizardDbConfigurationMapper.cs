/*
 * Mapperly mappings between the wizard DTO and Company. ApplyUpdate writes the DTO onto an
 * existing Company, renaming Integrator to IntegratorType and turning the three restrict-start
 * timestamps into DateTime values through MapUnixTimestamp. MapFromDomain builds a DTO from a
 * Company with the reverse rename.
 */
using Application.Core.Solid.WizardEntities;
using Domain;
using Domain.Common;
using Domain.Helpers;
using Riok.Mapperly.Abstractions;

namespace Application.Mapping.New;

[Mapper]
public static partial class WizardDbConfigurationMapper
{
    /// <summary>
    /// Properties without a MapProperty entry are matched by name; only these four need explicit
    /// source and target pairs.
    /// </summary>
    [MapProperty(nameof(WizardDbConfigurationDto.Integrator), nameof(Company.IntegratorType))]
    [MapProperty(
        nameof(WizardDbConfigurationDto.SchedulesRestrictStartDate),
        nameof(Company.SchedulesRestrictStartDate),
        Use = nameof(MapUnixTimestamp))]
    [MapProperty(
        nameof(WizardDbConfigurationDto.ApplicationRestrictStartDate),
        nameof(Company.ApplicationRestrictStartDate),
        Use = nameof(MapUnixTimestamp))]
    [MapProperty(
        nameof(WizardDbConfigurationDto.HrDataRestrictStartDate),
        nameof(Company.HrDataRestrictStartDate),
        Use = nameof(MapUnixTimestamp))]
    public static partial void ApplyUpdate(
        [MappingTarget] this Company target, WizardDbConfigurationDto source);

    /// <summary>
    /// The company's settings as the wizard shows them, the reverse of ApplyUpdate.
    /// </summary>
    [MapProperty(nameof(Company.IntegratorType), nameof(WizardDbConfigurationDto.Integrator))]
    public static partial WizardDbConfigurationDto MapFromDomain(Company source);

    /// <summary>
    /// Gives null for a null date and ToUnixTimestamp otherwise, which is the DateTime? to
    /// UnixTimestamp? direction of the restrict-start dates.
    /// </summary>
    private static UnixTimestamp? MapDateTime(DateTime? date) => date?.ToUnixTimestamp();

    private static DateTime? MapUnixTimestamp(UnixTimestamp? timestamp)
        => timestamp.ToDateTime();
}
