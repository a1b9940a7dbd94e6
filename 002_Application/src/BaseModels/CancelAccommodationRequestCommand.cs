using MediatR;
using Microsoft.AspNetCore.Mvc;

namespace Application.BaseModels;

public sealed record CancelAccommodationRequestCommand(int Id, string UserId) : IRequest<IActionResult>;
