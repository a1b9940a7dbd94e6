/*
 * Night hours export kinds: Monthly 0, Daily 1, Summary 2.
 */
namespace Domain.Enums;

public enum NightHoursExportType
{
    Monthly,
    Daily,
    Summary,
}
