using MediatR;
using Microsoft.AspNetCore.Mvc;

namespace Application.BaseModels;

public sealed record RequestForPickUpCommand(string UserId, Guid CompanyId, string WebHost) : IRequest<IActionResult>;
