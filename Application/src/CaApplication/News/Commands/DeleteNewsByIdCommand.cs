/*
 * MediatR request asking to delete one news item by id, answered with a Result.
 */
using Domain.Common;
using MediatR;

namespace Application.CaApplication.News.Commands;

public sealed record DeleteNewsByIdCommand(int Id) : IRequest<Result>;
