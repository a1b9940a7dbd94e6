/*
 * Builds a table-row record of a user application from its cached form, adding its creation date
 * and substantiation text. As with the calendar record, the private constructor routes creation
 * through Map. Map copies the cached fields one by one and takes start and end times from the
 * cache model's getters.
 */
using Application.Core.Repositories.Calendar;
using Domain.Abstractions;

namespace Application.Core.Models.Dto;
public class UserApplicationTableDto : UserApplicationCore, IDates
{
    /// <summary>
    /// Map fills this from the cache model's Created value.
    /// </summary>
    public DateTime CreatedDate { get; set; }

    public string? Substantiation { get; set; }

    private UserApplicationTableDto() { }

    public static UserApplicationTableDto Map(UserApplicationCacheModel application)
    {
        return new UserApplicationTableDto
        {
            ApplicationId = application.ApplicationId,
            CreatedDate = application.Created,
            DecreaseTimeBalance = application.DecreaseTimeBalance,
            DecreaseTimeBalanceLimit = application.DecreaseTimeBalanceLimit,
            DeputyId = application.DeputyId,
            EndDate = application.EndDate,
            EndTime = application.GetEndTime(),
            StartTime = application.GetStartTime(),
            OwnerId = application.OwnerId,
            Status = application.Status,
            StartDate = application.StartDate,
            Substantiation = application.Substantiation
        };
    }
}
