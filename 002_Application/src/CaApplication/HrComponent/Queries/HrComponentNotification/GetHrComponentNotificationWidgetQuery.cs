using Application.Common.Authorization;
using Application.Common.Interfaces;
using Application.Common.Model;
using Application.Common.Models;
using Domain.Entities.CaApplication.HrComponent;
using Domain.Entities.Identity.UserAccount;
using MediatR;
using Microsoft.EntityFrameworkCore;

namespace Application.CaApplication.HrComponent.Queries.HrComponentNotification
{
    /// <summary>
    /// Carries no fields, so all instances are equal; any filtering happens outside the request.
    /// </summary>
    public record GetHrComponentNotificationWidgetQuery : IRequest<List<HrComponentNotificationWidgetBrief>>
    {
    }
}
