/*
 * Declares company-scoped storage for work time schedule configuration: create-or-update, pattern
 * create, update, list and removal, reordering by an id list, and time validation columns.
 */
namespace Application.Core.Solid.WorkTimeSchedule;

public interface IWorkTimeScheduleConfigurationRepository
{
    Task CreateOrUpdateConfiguration(WorkTimeScheduleConfigurationDto model, Guid companyId);
    Task UpdatePattern(UpdateWorkTimeSchedulePatternDto model);
    Task CreatePattern(CreateWorkTimeSchedulePatternDto model, Guid companyId);
    Task<List<WorkTimeScheduleConfigurationElementRestrictionPatternDto>> GetPatternsDto(Guid companyId);
    Task RemovePattern(int id);
    Task ReorderConfiguration(List<int> ids, Guid companyId);
    Task<TimeColumn[]> GetTimeValidateColumns(Guid companyId);
}
