using Application.BaseModels.Resources;
using MediatR;
using Microsoft.AspNetCore.Mvc;

namespace Application.BaseModels;

public sealed record EditAccommodationRequestCommand(string UserId, Guid CompanyId, AccommodationRequestResource Resource) : IRequest<IActionResult>;
