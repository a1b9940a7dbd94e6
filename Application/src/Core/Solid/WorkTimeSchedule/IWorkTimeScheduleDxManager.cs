using Application.Core.Solid.DynamicColumns;

namespace Application.Core.Solid.WorkTimeSchedule;

/// <summary>
/// Prepares work-time schedule data and columns for DevExtreme grids.
/// </summary>
public interface IWorkTimeScheduleDxManager
{
    Task<ICollection<object>> MapToDxModel(int workTimeId);
    /// <summary>
    /// The optional user ids select whose roles limit the columns and whose values fill the
    /// defaults.
    /// </summary>
    Task<List<DynamicDxColumn>> GetDxColumns(Guid companyId, string? userIdToCheckRoles = null, string? userIdToGetDefaultValues = null);
    /// <summary>
    /// Returns id H&amp;P element type id if configured in company
    /// </summary>
    /// <returns>If not configured - return null</returns>
    Task<int?> GetTimeValidatingComponentId(Guid companyId);
}
