using Application.Abstractions.ValvoTix.HrComponent;
using AutoMapper;
using Domain.ValvoTix.Tenant;
using MediatR;
using Microsoft.EntityFrameworkCore;

namespace Application.CaApplication.HrComponent.Queries.HrComponentNotification;
/// <summary>
/// Id selects one notification; the request is answered with its brief.
/// </summary>
public record GetHrComponentNotificationQuery(int Id) : IRequest<HrComponentNotificationBrief>;
