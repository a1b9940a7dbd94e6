/*
 * A MediatR request carrying an integer Id, answered with one HrComponentNotificationBrief.
 */
using AutoMapper;
using MediatR;
using Microsoft.EntityFrameworkCore;

namespace Application.CaApplication.HrComponent.Queries.HrComponentNotification;
public record GetHrComponentNotificationQuery(int Id) : IRequest<HrComponentNotificationBrief>;
