using MediatR;
using Microsoft.AspNetCore.Mvc;

namespace Application.BaseModels;

public sealed record GetPlannedReturnHistoryQuery(int Id) : IRequest<IActionResult>;
