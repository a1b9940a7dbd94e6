using DevExtreme.AspNet.Data;
using MediatR;
using Microsoft.AspNetCore.Mvc;

namespace Application.BaseModels;

public sealed record GetApplicationsAccommodationRequestForGridQuery(DataSourceLoadOptionsBase LoadOptions, string UserId) : IRequest<IActionResult>;
