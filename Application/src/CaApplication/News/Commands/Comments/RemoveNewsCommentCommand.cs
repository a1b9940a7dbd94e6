/*
 * Deletes a news comment and then publishes an event about it. The comment must belong to news of
 * the caller's company, and the caller must either have written it or be a news editor. Every
 * check is done in the handler, and it saves through the context directly.
 */
using Application.Abstractions;
using Domain;
using Domain.Common;
using Domain.NewsModels;
using MediatR;
using Microsoft.EntityFrameworkCore;
using System.Net;

namespace Application.CaApplication.News.Commands.Comments;

public record RemoveNewsCommentCommand(int CommentId) : IRequest<Result>;

public class RemoveNewsCommentCommandHandler : IRequestHandler<RemoveNewsCommentCommand, Result>
{
    private readonly IAppDbContext _context;
    private readonly ICurrentUserService _currentUserService;
    private readonly IPublisher _publisher;

    public RemoveNewsCommentCommandHandler(IAppDbContext context, ICurrentUserService currentUserService, IPublisher publisher)
    {
        _context = context;
        _currentUserService = currentUserService;
        _publisher = publisher;
    }

    public async Task<Result> Handle(RemoveNewsCommentCommand command, CancellationToken cancellationToken)
    {
        var userId = _currentUserService.GetUserIdOrThrow();
        var companyId = _currentUserService.GetCompanyIdOrThrow();
        var isEditor = _currentUserService.IsNewsEditor();

        // The subquery on News limits the match to the caller's company. A comment of another
        // company is therefore reported as NotFound, the same as a missing id.
        NewsComment comment = await _context.NewsComments.FirstOrDefaultAsync(
            x => x.Id == command.CommentId && _context.News.Any(n => n.Id == x.NewsId && n.CompanyId == companyId),
            cancellationToken);

        if (comment is null)
        {
            return Result.Failure(["Comment was not found"], HttpStatusCode.NotFound);
        }

        // Only the author or a news editor may delete. For example, user 7 may delete a comment by
        // user 9 only as an editor; otherwise the result is an Unauthorized failure.
        if (comment.UserId != userId && !isEditor)
        {
            return Result.Failure(["It is not possible to delete a comment from another owner"], HttpStatusCode.Unauthorized);
        }

        _context.NewsComments.Remove(comment);
        await _context.SaveChangesAsync(cancellationToken);

        // The event is published only after the save succeeds, so a failed save publishes nothing.
        // The removed comment object is still in memory, which lets its NewsId and CreatedAt be
        // read here.
        await _publisher.Publish(new NewsCommentDeletedEvent(comment.NewsId, companyId, comment.CreatedAt), cancellationToken);

        return Result.Success();
    }
}
