/*
 * Lists the attachments of one news item within the current user's company and returns the id,
 * type and size of each. The handler always returns Success. An unknown news id, or one from
 * another company, gives an empty list rather than a failure.
 */
using Application.Abstractions;
using Domain.Common;
using Domain.TempAbstractions.Messaging;
using Microsoft.EntityFrameworkCore;

namespace Application.CaApplication.News.Queries.Attachments;

public sealed class GetNewsAttachmentListQueryHandler : IQueryHandler<GetNewsAttachmentListQuery, List<NewsAttachmentListItemResponse>>
{
    private readonly IAppDbContext _context;
    private readonly ICurrentUserService _currentUserService;

    public GetNewsAttachmentListQueryHandler(
        IAppDbContext context,
        ICurrentUserService currentUserService)
    {
        _context = context;
        _currentUserService = currentUserService;
    }

    public async Task<Result<List<NewsAttachmentListItemResponse>>> Handle(
        GetNewsAttachmentListQuery request,
        CancellationToken cancellationToken)
    {
        // Both conditions must hold, so a news id from another company matches no rows.
        var response = await _context.NewsAttachments
            .Where(x =>
                x.News.CompanyId == _currentUserService.GetCompanyIdOrThrow() &&
                x.NewsId == request.NewsId)
            .Select(x => new NewsAttachmentListItemResponse
            {
                Id = x.Id,
                Name = x.Type,
                Size = x.Size,
            }).ToListAsync(cancellationToken);

        return Result<List<NewsAttachmentListItemResponse>>.Success(response);
    }
}

/// <summary>
/// One list entry. Size is a long, so values beyond the int range fit.
/// </summary>
public sealed class NewsAttachmentListItemResponse
{
    public int Id { get; set; }

    public string? Name { get; set; }

    public long Size { get; set; }
}
