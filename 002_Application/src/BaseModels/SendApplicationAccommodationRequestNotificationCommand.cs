using Application.BaseModels.Resources;
using MediatR;
using Microsoft.AspNetCore.Mvc;

namespace Application.BaseModels;

public sealed record SendApplicationAccommodationRequestNotificationCommand(AccommodationRequestResource Resource, string WebHost, Guid CompanyId) : IRequest<IActionResult>;
