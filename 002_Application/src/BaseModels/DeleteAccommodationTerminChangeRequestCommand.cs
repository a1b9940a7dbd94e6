using MediatR;
using Microsoft.AspNetCore.Mvc;

namespace Application.BaseModels;

public sealed record DeleteAccommodationTerminChangeRequestCommand(int Id, string UserId) : IRequest<IActionResult>;
