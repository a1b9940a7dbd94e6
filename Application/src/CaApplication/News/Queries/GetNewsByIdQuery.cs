/*
 * Declares a MediatR query for one news post by id, answered with a Result of NewsByIdResponse.
 */
using Application.CaWebAPI.Resources;
using Domain.Common;
using MediatR;

namespace Application.CaApplication.News.Queries;

public sealed record GetNewsByIdQuery(int Id) : IRequest<Result<NewsByIdResponse>>;
