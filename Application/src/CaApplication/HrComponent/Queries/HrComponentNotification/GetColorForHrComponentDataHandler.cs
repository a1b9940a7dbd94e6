/*
 * Marks HR component values the current user sees with a warning color when a date held in an
 * element has passed or is coming close, using the company's pop-up web notifications. Handle
 * loads those notifications along with their roles, excluded users and day settings. It skips any
 * notification that has coloring off, that excludes the user, or whose roles the user shares none
 * of. For the rest it asks the repository for the user's date elements and passes matching grouped
 * data to the repository's coloring call. The request's own Resources list is what comes back,
 * including when there are no notifications or an error occurs.
 */
using Application.Abstractions;
using Application.CaApplication.HrComponent.Dto;
using Application.Core;
using Application.Core.Container;
using Application.Core.Service;
using Domain;
using Domain.Helpers;
using Domain.ToRemove;
using MediatR;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Logging;
using System.Text.Json;

namespace Application.CaApplication.HrComponent.Queries.HrComponentNotification;

public class GetColorForHrComponentDataHandler(IAppDbContext context, ICache cache, IHrComponentRepository hrComponentRepository, ILogger<GetColorForHrComponentDataQuery> logger) : IRequestHandler<GetColorForHrComponentDataQuery, List<ComponentValue<string>>>
{
    private IAppDbContext _context = context;
    private ICache _cache = cache;
    private IHrComponentRepository _hrComponentRepository = hrComponentRepository;
    private ILogger<GetColorForHrComponentDataQuery> _logger = logger;
    /// <summary>
    /// Red is used once the element date has passed, and yellow once today reaches a warning date
    /// taken from the notification's day settings.
    /// </summary>
    private readonly string _warningRed = "#ff4a4a";
    private readonly string _warningYellow = "#ffde50";

    public async Task<List<ComponentValue<string>>> Handle(GetColorForHrComponentDataQuery request, CancellationToken cancellationToken)
    {
        try
        {
            // Taken once so that every comparison in the loop uses the same date, which has no
            // time part.
            var today = DateTime.Today;
            string? userId = request.UserId;
            // The includes load every related set the loop reads later; the query is read-only, so
            // tracking is turned off.
            Domain.HrComponentNotification[] notifications = await _context.HrComponentNotifications
                .AsNoTracking()
                .Include(x => x.ElementDictionaryValues)
                .Include(x => x.ExcludedUserIds)
                .Include(x => x.HrComponentNotificationOne)
                .Include(x => x.HrComponentNotificationTwo)
                .Include(x => x.RolesToSend)
                .Include(x => x.Roles)
                .Where(x => x.CompanyId == request.CompanyId && (int)x.Type == (int)NotificationType.PopUpWeb).ToArrayAsync(cancellationToken);
            // With no pop-up web notifications for the company, the resources come back exactly as
            // given.
            if (notifications.Length == 0)
                return request.Resources;
            List<ComponentValue<string>> result = request.Resources;
            foreach (Domain.HrComponentNotification notification in notifications)
            {
                if (notification.UseColoring)
                {
                    DateTime? calculateDate = null;
                    // A null excluded-user set counts as empty, so no one is excluded.
                    IEnumerable<string> excludedUsersId = notification.ExcludedUserIds?.Select(x => x.UserId) ?? [];
                    List<int> notificationRoleIds = notification.Roles.Select(x => x.RoleId).ToList();
                    HrComponentNotificationDaysToSend daysToSendOne = notification.HrComponentNotificationOne;
                    HrComponentNotificationDaysToSend? daysToSendTwo = notification.HrComponentNotificationTwo;
                    // The user's roles for this company must share at least one role id with the
                    // notification's roles, or the notification is skipped.
                    IEnumerable<int> userRoleIds = _cache.FindUser(userId).GetUserRoleIds(request.CompanyId);
                    if (!excludedUsersId.Contains(userId) && notificationRoleIds.Intersect(userRoleIds).Any())
                    {
                        List<ElementDateBrief>? element = _hrComponentRepository.GetElementString(userId, notification);
                        if (element is not null)
                        {
                            // The target component is the one whose parent id matches the
                            // notification and whose key is the notification's element id as text.
                            ComponentValue<string>? resultComponent = result.FirstOrDefault(x => x.ParentId == notification.ParentId && x.Key == notification.ElementId.ToString());
                            foreach (ElementDateBrief elementBrief in element)
                            {
                                DateTime? elementDate = elementBrief.Value.ToDateTime();
                                if (elementDate.HasValue)
                                {
                                    // The first day setting is always applied; the second one only
                                    // when it exists, and it gives a second possible warning date.
                                    DateTime showDate = elementDate.Value.GetCalculatedDateTime(daysToSendOne);
                                    if (daysToSendTwo is not null)
                                        calculateDate = elementDate.Value.GetCalculatedDateTime(daysToSendTwo);
                                    if (elementBrief.Guid is not null)
                                    {
                                        // With no start-date flag, the search stays inside the
                                        // matched component; otherwise grouped data is searched by
                                        // Guid across all resources.
                                        GroupedData? resultValue = !elementBrief.IsStartDateField.HasValue ? resultComponent?.GroupedData.FirstOrDefault(x => x.Guid == elementBrief.Guid) : result.SelectMany(x => x.GroupedData).FirstOrDefault(x => x.Guid == elementBrief.Guid);
                                        if (resultValue is not null)
                                        {
                                            // Example: with an element date of the 10th, today
                                            // being the 12th gives red; today being the 8th with a
                                            // warning date of the 5th gives yellow.
                                            if (today > elementDate)
                                            {
                                                _hrComponentRepository.ColorSpecifiedProp(ref resultValue, elementBrief, _warningRed);
                                            }
                                            else if (today >= showDate || (calculateDate.HasValue && today >= calculateDate))
                                            {
                                                _hrComponentRepository.ColorSpecifiedProp(ref resultValue, elementBrief, _warningYellow);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            return result;
        }
        catch (Exception ex)
        {
            // Only the message is logged, and the resources are returned as they stand at that
            // point.
            _logger.LogError(ex.Message);
            return request.Resources;
        }
    }
}
