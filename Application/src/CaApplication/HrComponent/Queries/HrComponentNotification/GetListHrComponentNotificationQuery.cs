/*
 * Parameterless MediatR request; sending it yields a list of HrListComponentNotificationBrief
 * items.
 */
using Application.Common.Authorization;
using MediatR;

namespace Application.CaApplication.HrComponent.Queries.HrComponentNotification;
public record GetListHrComponentNotificationQuery : IRequest<List<HrListComponentNotificationBrief>>;
