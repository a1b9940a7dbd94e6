/*
 * MediatR query keyed by an integer Id, whose handler answers with one
 * ApplicationNotificationBrief.
 */
using MediatR;

namespace Application.CaApplication.ApplicationNotifications.Queries.GetApplicationNotificationById;

public record GetApplicationNotificationByIdQuery(int Id) : IRequest<ApplicationNotificationBrief>;
