/*
 * Deletes one news post of the current company together with the records tied to it, then
 * announces the deletion. Handle loads the post with its children, marks those children, the
 * post's link clicks and the post itself for removal, and writes everything in a single
 * SaveChangesAsync call. The deleted event is published only after that save succeeds. A post that
 * belongs to another company is treated like a missing one and yields a not-found result.
 */
using Application.Abstractions;
using Domain;
using Domain.Common;
using MediatR;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Logging;
using System.Net;
using NewsModels = Domain.NewsModels;

namespace Application.CaApplication.News.Commands;

public sealed class DeleteNewsByIdCommandHandler : IRequestHandler<DeleteNewsByIdCommand, Result>
{
    private readonly IAppDbContext _context;
    private readonly ICurrentUserService _currentUserService;
    private readonly IPublisher _publisher;
    private readonly ILogger<DeleteNewsByIdCommandHandler> _logger;

    public DeleteNewsByIdCommandHandler(IAppDbContext context, ICurrentUserService currentUserService, IPublisher publisher, ILogger<DeleteNewsByIdCommandHandler> logger)
    {
        _context = context;
        _currentUserService = currentUserService;
        _publisher = publisher;
        _logger = logger;
    }
    public async Task<Result> Handle(DeleteNewsByIdCommand request, CancellationToken cancellationToken)
    {
        try
        {
            var companyId = _currentUserService.GetCompanyIdOrThrow();

            // The children are loaded with the post so the removal also covers those related
            // records (every relation restricts deletes) and the event receives the full entity.
            var news = await _context.News
                .Include(x => x.Watched).Include(x => x.Comments).Include(x => x.Attachments).Include(x => x.Image)
                .Include(x => x.AccessGroups).Include(x => x.AccessRoles).Include(x => x.AccessUsers).Include(x => x.UserPersonalizations)
                .FirstOrDefaultAsync(x => x.CompanyId == companyId && x.Id == request.Id, cancellationToken);

            if (news is null)
            {
                return Result.Failure(["News was not found"], HttpStatusCode.NotFound);
            }

            _context.NewsWatched.RemoveRange(news.Watched);
            _context.NewsComments.RemoveRange(news.Comments);
            _context.NewsAttachments.RemoveRange(news.Attachments);
            if (news.Image is not null) _context.NewsImages.Remove(news.Image);
            _context.NewsGroupAccesses.RemoveRange(news.AccessGroups);
            _context.NewsRoleAccesses.RemoveRange(news.AccessRoles);
            _context.NewsUserAccesses.RemoveRange(news.AccessUsers);
            _context.NewsUserPersonalizations.RemoveRange(news.UserPersonalizations);
            // Link clicks are not among the loaded children, so they are fetched by NewsId here;
            // RemoveRange enumerates the query, which runs it before the save.
            _context.NewsLinkClicks.RemoveRange(_context.NewsLinkClicks.Where(x => x.NewsId == news.Id));
            _context.News.Remove(news);
            // One save sends all the deletes together, so EF Core can order the child deletes
            // ahead of the post's delete.
            await _context.SaveChangesAsync(cancellationToken);

            await _publisher.Publish(new NewsModels.NewsDeletedEvent(news, companyId), cancellationToken);

            return Result.Success();
        }
        catch (Exception ex)
        {
            // Only the log gets the exception message; the caller sees a generic text with status
            // 500, including when the company id lookup throws.
            _logger.LogError("Some problem has occured while deleting news - {exMessage}", ex.Message);
            return Result.Failure(["Some problem has occured while deleting news"], HttpStatusCode.InternalServerError);
        }
    }
}
