using Application.BaseModels.Resources;
using DevExtreme.AspNet.Data;
using MediatR;
using Microsoft.AspNetCore.Mvc;

namespace Application.BaseModels;

public sealed record AutoPopulateAccommodationRequestQuery(DataSourceLoadOptionsBase LoadOptions, string UserId, Guid CompanyId, AutoPopulateAccommodationRequestResource Resource) : IRequest<IActionResult>;
