/*
 * Looks up one news attachment by id, limited to the current user's company, and returns its type
 * and file contents as a download payload. The query runs without tracking and reads only those
 * two columns. A missing attachment and one from another company give the same NotFound failure.
 */
using System.Net;
using Application.Abstractions;
using Domain.Common;
using Domain.TempAbstractions.Messaging;
using Microsoft.EntityFrameworkCore;

namespace Application.CaApplication.News.Queries.Attachments;

public sealed class GetAttachmentFileDownloadQueryHandler : IQueryHandler<GetAttachmentFileDownloadQuery, NewsAttachmentFileData>
{
    private readonly IAppDbContext _context;
    private readonly ICurrentUserService _currentUserService;

    public GetAttachmentFileDownloadQueryHandler(
        IAppDbContext context,
        ICurrentUserService currentUserService)
    {
        _context = context;
        _currentUserService = currentUserService;
    }

    public async Task<Result<NewsAttachmentFileData>> Handle(
        GetAttachmentFileDownloadQuery request,
        CancellationToken cancellationToken)
    {
        // The company check goes through the parent News row, so an attachment is found only when
        // its news item belongs to the caller's company.
        var response = await _context.NewsAttachments
            .AsNoTracking()
            .Where(x =>
                x.Id == request.AttachmentId &&
                x.News.CompanyId == _currentUserService.GetCompanyIdOrThrow())
            .Select(x => new NewsAttachmentFileData(
                x.Type,
                x.File))
            .FirstOrDefaultAsync(cancellationToken);

        return response is null
            ? Result<NewsAttachmentFileData>.Failure(["Attachment not found"], HttpStatusCode.NotFound)
            : Result<NewsAttachmentFileData>.Success(response);
    }
}
