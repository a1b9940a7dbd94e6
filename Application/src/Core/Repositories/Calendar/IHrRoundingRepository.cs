/*
 * Reads schedule rounding options, either for one user on one date, optionally narrowed by an HR
 * component id, or as ranges for many users at once.
 */
using Application.Core.Helpers;
using Domain.Enums;

namespace Application.Core.Repositories.Calendar;

public interface IHrRoundingRepository
{
    Task<List<ScheduleRoundingUserOptions>> GetUserRoundingOptions(Guid companyId, string userId, DateTime dateTime,
        ScheduleRoundingType type, int? hrComponentId = null);
    Task<List<ScheduleRoundingUserOptionsRange>> GetUserRoundingOptions(
        Guid companyId, ICollection<string> userIds, ScheduleRoundingType type);
}

public enum ScheduleDataProviderFindArguments
{
    CompanyId,
    Day,
    UserId
}
