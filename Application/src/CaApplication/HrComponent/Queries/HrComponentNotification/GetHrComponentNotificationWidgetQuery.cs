/*
 * Parameterless MediatR request; its handler answers with a list of
 * HrComponentNotificationWidgetBrief items.
 */
using Application.Common.Authorization;
using MediatR;
using Microsoft.EntityFrameworkCore;

namespace Application.CaApplication.HrComponent.Queries.HrComponentNotification
{
    public record GetHrComponentNotificationWidgetQuery : IRequest<List<HrComponentNotificationWidgetBrief>>
    {
    }
}
