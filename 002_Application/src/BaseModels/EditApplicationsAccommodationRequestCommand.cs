using Application.BaseModels.Resources;
using MediatR;
using Microsoft.AspNetCore.Mvc;

namespace Application.BaseModels;

public sealed record EditApplicationsAccommodationRequestCommand(AccommodationRequestAdminResource Resource) : IRequest<IActionResult>;
