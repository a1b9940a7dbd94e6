using Application.BaseModels.Resources;
using MediatR;
using Microsoft.AspNetCore.Mvc;

namespace Application.BaseModels;

public sealed record CreateAccommodationRequestCommand(string UserId, Guid CompanyId, AccommodationRequestResource Resource) : IRequest<IActionResult>;
