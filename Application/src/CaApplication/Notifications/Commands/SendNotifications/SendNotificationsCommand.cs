/*
 * MediatR request with no response, carrying an optional company id that defaults to null.
 */
using MediatR;

namespace Application.CaApplication.Notifications.Commands.SendNotifications; 

public record SendNotificationsCommand(Guid? CompanyId = null) : IRequest;
