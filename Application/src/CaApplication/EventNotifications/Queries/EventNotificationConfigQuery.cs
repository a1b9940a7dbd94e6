/*
 * Query asking for one company's content view model for a given event notification type.
 */
using Application.Controllers.ViewModels;
using Domain.Common;
using Domain.Enums;
using Domain.TempAbstractions.Messaging;

namespace Application.CaApplication.EventNotifications.Queries;

public record EventNotificationConfigQuery(EventNotificationType Type, Guid CompanyId) : IQuery<EventNotificationContentViewModel>;
