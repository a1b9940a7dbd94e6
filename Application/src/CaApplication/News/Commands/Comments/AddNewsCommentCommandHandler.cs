/*
 * Adds a comment to a news item as the current user, saves it, then publishes
 * NewsCommentAddedEvent carrying the news id, user id and company id.
 */
using Application.Abstractions;
using Domain.Common;
using Domain.NewsModels;
using MediatR;

namespace Application.CaApplication.News.Commands.Comments;

public class AddNewsCommentCommandHandler: IRequestHandler<AddNewsCommentCommand, Result>
{
    private IAppDbContext _context;
    private ICurrentUserService _currentUserService;
    private IPublisher _publisher;

    public AddNewsCommentCommandHandler(IAppDbContext context, ICurrentUserService currentUserService, IPublisher publisher)
    {
        _context = context;
        _currentUserService = currentUserService;
        _publisher = publisher;
    }

    public async Task<Result> Handle(AddNewsCommentCommand command, CancellationToken cancellationToken)
    {
        // Resolved before anything is added, so a throw here leaves nothing stored or published.
        Guid companyId = _currentUserService.GetCompanyIdOrThrow();
        string userId = _currentUserService.UserId;
        
        _context.NewsComments.Add(new Domain.NewsComment(command.Content, userId, command.NewsId));
        await _context.SaveChangesAsync(cancellationToken);

        // Published only after the save succeeds, so event handlers can read the stored comment; a
        // failed save raises no event.
        await _publisher.Publish(
            new NewsCommentAddedEvent(command.NewsId, userId, companyId),
            cancellationToken);
        
        return Result.Success();
    }
}
