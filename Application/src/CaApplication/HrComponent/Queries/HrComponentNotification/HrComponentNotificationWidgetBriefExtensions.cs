/*
 * Supplies the expression EF Core uses to project a notification row into the widget's brief form
 * inside a Select, so the shaping runs in SQL rather than in memory.
 */
using System.Linq.Expressions;

namespace Application.CaApplication.HrComponent.Queries.HrComponentNotification;

/// <summary>
/// Because the projection is an expression tree, only constructs EF Core can translate may appear
/// in it. Related collections become arrays of ids or values. The first notification is always
/// built, while the second and the interval are null when absent. UseExpirationStartDate sets both
/// flags: true gives start true and end false, false gives start false and end true, and null gives
/// both false.
/// </summary>
public static class HrComponentNotificationWidgetBriefExtensions
{
    /// <summary>
    /// The widget's projection of a notification, translated to SQL: the detail fields without the
    /// manager and supervisor flags, the roles to send to and the create-date switch.
    /// </summary>
    public static Expression<Func<Domain.HrComponentNotification, HrComponentNotificationWidgetBrief>> ProjectToHrComponentNotificationWidgetBrief() =>
        x => new HrComponentNotificationWidgetBrief
        {
            Id = x.Id,
            UserTemplate = x.UserTemplate,
            Subject = x.Subject,
            ManagerTemplateMulti = x.ManagerTemplateMulti,
            SendToUser = x.SendToUser,
            Name = x.Name,
            Roles = x.Roles.Select(c => c.RoleId).ToArray(),
            ExcludedUserIds = x.ExcludedUserIds.Select(c => c.UserId).ToArray(),
            NotificationOne = new HrComponentNotificationDaysBrief(x.HrComponentNotificationOne.Value,
                x.HrComponentNotificationOne.Type),
            NotificationTwo = x.HrComponentNotificationTwo != null
                ? new HrComponentNotificationDaysBrief(x.HrComponentNotificationTwo.Value,
                    x.HrComponentNotificationTwo.Type)
                : null,
            NotificationInterval = x.HrComponentNotificationInterval != null
                ? new HrComponentNotificationDaysBrief(x.HrComponentNotificationInterval.Value,
                    x.HrComponentNotificationInterval.Type)
                : null,
            Type = x.Type,
            NotificationStartDate = x.NotificationStartDate,
            NotificationEndDate = x.NotificationEndDate,
            NotificationDate = x.NotificationDate,
            ElementId = x.ElementId,
            ParentId = x.ParentId,
            DictionaryId = x.DictionaryId,
            ElementDictionaryValues = x.ElementDictionaryValues.Select(c => c.Value).ToArray(),
            ApplicationId = x.ApplicationId,
            UseApplicationEndDate = x.UseApplicationEndDate,
            UseColoring = x.UseColoring,
            UseExpirationStartDate = x.UseExpirationStartDate ?? false,
            UseExpirationEndDate = !x.UseExpirationStartDate ?? false
        };
}
