/*
 * Request to add a text comment to a news item, answered with a Result.
 */
using Domain.Common;
using MediatR;

namespace Application.CaApplication.News.Commands.Comments;

public record AddNewsCommentCommand(int NewsId, string Content) : IRequest<Result>;
