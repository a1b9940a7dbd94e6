/*
 * Lists the HR component notifications of the current user's company as brief records for display.
 * The company id comes from the current user service, and a single projected query over that
 * company's notifications builds each brief. Element and application names are then filled in one
 * record at a time through two helper lookups. GetDaysString turns a reminder offset into a Polish
 * label with the unit.
 */
using Application.Abstractions;
using Application.Core.Exceptions;
using Domain.Enums;
using MediatR;
using Microsoft.EntityFrameworkCore;

namespace Application.CaApplication.HrComponent.Queries.HrComponentNotification;

public class GetListHrComponentNotificationQueryHandler(
    IAppDbContext context,
    ICurrentUserService currentUserService)
    : IRequestHandler<GetListHrComponentNotificationQuery, List<HrListComponentNotificationBrief>>
{
    /// <summary>
    /// A missing company id stops the request before any database work. Otherwise the handler
    /// returns every notification of that company, or an empty list when it has none.
    /// </summary>
    public async Task<List<HrListComponentNotificationBrief>> Handle(GetListHrComponentNotificationQuery request, CancellationToken cancellationToken)
    {
        var companyIdValue = currentUserService.CompanyId
                             ?? throw new SepException("Company can't be null");

        // Role names are joined with newlines. Dates become yyyy-MM-dd strings. The nullable
        // UseExpirationStartDate drives two flags: null gives false and false, true gives start
        // true and end false, false gives start false and end true.
        var data = await context.HrComponentNotifications
            .Include(x => x.ExcludedUserIds)
            .Include(x => x.RolesToSend)
            .Include(x => x.ElementDictionaryValues)
            .Include(x => x.HrComponentNotificationOne)
            .Include(x => x.HrComponentNotificationTwo)
            .Include(x => x.HrComponentNotificationInterval)
            .Include(x => x.Roles)
            .Where(x => x.CompanyId == companyIdValue)
            .Select(x => new HrListComponentNotificationBrief
            {
                Id = x.Id,
                UserTemplate = x.UserTemplate,
                Subject = x.Subject,
                ManagerTemplateMulti = x.ManagerTemplateMulti,
                SendToUser = x.SendToUser,
                SendToManager = x.SendToManager,
                SendToSupervisorUpperInStructure = x.SendToSupervisorUpperInStructure,
                Name = x.Name,
                Roles = string.Join("\n", x.Roles.Select(r => r.Role.Name)),
                RolesToSend = string.Join("\n", x.RolesToSend.Select(r => r.Role.Name)),
                ElementId = x.ElementId,
                Dictionaries = x.ElementDictionaryValues.Select(c => c.Value).ToArray(),
                ApplicationId = x.ApplicationId,
                UseApplicationEndDate = x.UseApplicationEndDate,
                UseApplicationCreateDate = x.UseApplicationCreateDate,
                UseColoring = x.UseColoring,
                UseExpirationStartDate = x.UseExpirationStartDate ?? false,
                UseExpirationEndDate = x.UseExpirationStartDate == null ? false : !(x.UseExpirationStartDate ?? false),
                NotificationOne = GetDaysString(x.HrComponentNotificationOne.Value, x.HrComponentNotificationOne.Type),
                NotificationTwo = x.HrComponentNotificationTwo != null
                    ? GetDaysString(x.HrComponentNotificationTwo.Value, x.HrComponentNotificationTwo.Type)
                    : null,
                NotificationInterval = x.HrComponentNotificationInterval != null
                    ? GetDaysString(x.HrComponentNotificationInterval.Value, x.HrComponentNotificationInterval.Type)
                    : null,
                Type = x.Type,
                NotificationStartDate = x.NotificationStartDate.HasValue
                    ? x.NotificationStartDate.Value.ToString("yyyy-MM-dd")
                    : null,
                NotificationEndDate = x.NotificationEndDate.HasValue
                    ? x.NotificationEndDate.Value.ToString("yyyy-MM-dd")
                    : null,
                NotificationDate = x.NotificationDate.HasValue
                    ? x.NotificationDate.Value.ToString("yyyy-MM-dd")
                    : null
            })
            .AsNoTracking()
            .ToListAsync(cancellationToken);

        // Names are resolved after materialization with one awaited query at a time. One context
        // then never runs two operations at once.
        foreach (var item in data)
        {
            // The element lookup is filtered by the company as well as by id.
            item.Element = item.ElementId is null
                ? null
                : await this.GetElementNameById(item.ElementId.Value, companyIdValue, cancellationToken);

            // The application is found by key alone. FindAsync can return an entity the context
            // already tracks without querying again.
            item.Application = item.ApplicationId is null
                ? null
                : await this.GetApplicationNameById(item.ApplicationId.Value);
        }

        return data;
    }

    /// <summary>
    /// Traced values: (1, Days) gives "1 dzień", (3, Days) gives "3 dni", (2, Week) gives "2 tyg."
    /// and (4, Month) gives "4 msc.". Any other type yields null.
    /// </summary>
    private static string? GetDaysString(int value, DaysValueType type) =>
        type switch
        {
            DaysValueType.Days => value == 1 ? $"{value} dzień" : $"{value} dni",
            DaysValueType.Week => $"{value} tyg.",
            DaysValueType.Month => $"{value} msc.",
            _ => null
        };

    private async Task<string?> GetElementNameById(int id, Guid companyId, CancellationToken cancellationToken)
    {
        // Ids of zero or below return null without a query.
        if (id < 1)
            return null;

        var element = await context.HrComponents
            .AsNoTracking()
            .FirstOrDefaultAsync(x => x.CompanyId == companyId && x.Id == id, cancellationToken);

        // An id with no matching element in this company yields null rather than an error.
        return element?.Name;
    }

    private async Task<string?> GetApplicationNameById(int id)
    {
        var application = await context.Applications.FindAsync(id);
        return application?.Name;
    }
}
