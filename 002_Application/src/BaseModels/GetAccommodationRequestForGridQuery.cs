using DevExtreme.AspNet.Data;
using MediatR;
using Microsoft.AspNetCore.Mvc;

namespace Application.BaseModels;

public sealed record GetAccommodationRequestForGridQuery(DataSourceLoadOptionsBase LoadOptions, Guid CompanyId, string UserId) : IRequest<IActionResult>;
