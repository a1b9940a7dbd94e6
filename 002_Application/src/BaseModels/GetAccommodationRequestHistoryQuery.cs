using MediatR;
using Microsoft.AspNetCore.Mvc;

namespace Application.BaseModels;

public sealed record GetAccommodationRequestHistoryQuery(int Id, Guid CompanyId, string UserId) : IRequest<IActionResult>;
