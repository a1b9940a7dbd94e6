/*
 * Declares how schedule elements attach to work times, one at a time, as a collection, or across
 * several work time ids. It also covers settlement grid models per user, export, and creating
 * dictionary values.
 */
using Domain;
using Domain.Common;
using Domain.WorkTimes;

namespace Application.Core.Solid.WorkTimeSchedule;

public enum WorkTimeScheduleSettlementDxModelStatus
{
    New,
    InProgress,
    Valid,
    Invalid
}

public interface IWorkTimeScheduleRepository
{
    /// <summary>
    /// The synchronous variants take the time validating component id directly. The async range
    /// variant takes a company id instead.
    /// </summary>
    void AssignScheduleToWorkTime(WorkTime workTime, ICollection<WorkTimeScheduleCreateModel> elements,
        int timeValidatingComponentId);

    void AddSchedule(WorkTime workTime, WorkTimeScheduleCreateModel element,
        int timeValidatingComponentId);

    Task<List<WorkTimeScheduleSettlementDxModel>> GetByStructureSettlementDxModels(string userId,
        Guid companyId);

    Task AssignScheduleToWorkTimeRange(ICollection<int> workTimeIds, ICollection<WorkTimeScheduleCreateModel> items,
        Guid companyId);

    Task<bool> Export(Guid companyId);
    /// <summary>
    /// Wraps the int outcome in a Result.
    /// </summary>
    Task<Result<int>> CreateNewWorkTimeScheduleDictionaryValue(Guid companyId,
        WorkTimeScheduleCreateDictionaryElementModel element);
}
