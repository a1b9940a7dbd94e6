/*
 * Json is the first member, so it is the default zero value.
 */
namespace Domain.WorkTimes;

public enum WorkTimeScheduleConfigurationDataSource
{
    Json,
    Database
}
