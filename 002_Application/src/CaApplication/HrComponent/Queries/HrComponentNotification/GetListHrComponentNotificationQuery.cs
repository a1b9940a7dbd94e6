using Application.Common.Authorization;
using Application.Common.Interfaces;
using Application.Common.Model;
using Application.Common.Models;
using Domain.Entities.CaApplication.HrComponent;
using Domain.Entities.Identity.UserAccount;
using MediatR;

namespace Application.CaApplication.HrComponent.Queries.HrComponentNotification;
/// <summary>
/// Carries no fields either; sending it asks for the full notification list.
/// </summary>
public record GetListHrComponentNotificationQuery : IRequest<List<HrListComponentNotificationBrief>>;
