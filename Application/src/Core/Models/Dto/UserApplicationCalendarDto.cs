/*
 * Builds a calendar-view record of a user application from its cached form. The private
 * constructor leaves the static Map as the only way to create one outside the class. Map copies
 * the identifiers, dates, status and time-balance fields one by one, and takes start and end times
 * from the cache model's getters.
 */
using Application.Core.Repositories.Calendar;
using Domain.Abstractions;

namespace Application.Core.Models.Dto;
public class UserApplicationCalendarDto : UserApplicationCore
{
    /// <summary>
    /// True when the cached application had at least one attachment; the count itself is not kept.
    /// </summary>
    public bool Attachments { get; set; }

    public string? Substantiation { get; set; }

    private UserApplicationCalendarDto() { }

    public static UserApplicationCalendarDto Map(UserApplicationCacheModel application)
    {
        return new UserApplicationCalendarDto
        {
            Id = application.Id,
            ApplicationId = application.ApplicationId,
            DecreaseTimeBalance = application.DecreaseTimeBalance,
            DecreaseTimeBalanceLimit = application.DecreaseTimeBalanceLimit,
            DeputyId = application.DeputyId,
            EndDate = application.EndDate,
            EndTime = application.GetEndTime(),
            StartTime = application.GetStartTime(),
            OwnerId = application.OwnerId,
            Status = application.Status,
            StartDate = application.StartDate,
            Attachments = application.Attachments.Count > 0,
            Substantiation = application.Substantiation
        };
    }
}
