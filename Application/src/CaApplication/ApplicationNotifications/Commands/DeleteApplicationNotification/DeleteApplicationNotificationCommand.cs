/*
 * MediatR command carrying only an integer Id; as a plain IRequest, its handler returns no result.
 */
using MediatR;

namespace Application.CaApplication.ApplicationNotifications.Commands.DeleteApplicationNotification;

public record DeleteApplicationNotificationCommand(int Id) : IRequest;
