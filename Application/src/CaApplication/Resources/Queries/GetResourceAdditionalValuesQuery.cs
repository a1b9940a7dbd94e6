/*
 * Query message whose ResourceIds come from the query string and whose result is a list of
 * additional-values view models.
 */
namespace Application.CaApplication.Resources.Queries;

using Domain.Common;
using Domain.TempAbstractions.Messaging;
using DTO;
using MediatR;
using Microsoft.AspNetCore.Mvc;

/// <summary>
/// ASP.NET Core fills ResourceIds from repeated keys, for example ?ResourceIds=1&amp;ResourceIds=2.
/// </summary>
public sealed record GetResourceAdditionalValuesQuery(
    [FromQuery] IEnumerable<int> ResourceIds) : IQuery<List<ResourceAdditionalValuesViewModel>>;
