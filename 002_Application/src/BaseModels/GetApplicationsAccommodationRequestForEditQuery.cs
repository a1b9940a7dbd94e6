using MediatR;
using Microsoft.AspNetCore.Mvc;

namespace Application.BaseModels;

public sealed record GetApplicationsAccommodationRequestForEditQuery(int Id) : IRequest<IActionResult>;
