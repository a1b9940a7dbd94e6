/*
 * Looks up one attachment of a bonus workflow line and returns its file, file name and content
 * type for download, or a not-found failure. A single read-only database query does all the work,
 * and nothing is kept between calls.
 */
using System.Net;
using System.Text.Json;
using Application.Abstractions;
using Domain.BonusWorkflow;
using Domain.Common;
using Domain.TempAbstractions.Messaging;
using Microsoft.EntityFrameworkCore;

namespace Application.CaApplication.UserApplications.Queries.BonusWorkflow;

public sealed class DownloadBonusWorkflowLineAttachmentQueryHandler : IQueryHandler<DownloadBonusWorkflowLineAttachmentQuery, BonusWorkflowLineAttachmentDownloadResource>
{
    private IAppDbContext _context;

    public DownloadBonusWorkflowLineAttachmentQueryHandler(IAppDbContext context)
    {
        _context = context;
    }

    public async Task<Result<BonusWorkflowLineAttachmentDownloadResource>> Handle(
        DownloadBonusWorkflowLineAttachmentQuery request,
        CancellationToken cancellationToken)
    {
        // The filter matches both the attachment id and the user application that owns its line,
        // so an id that belongs to another application finds nothing. The projection reads only
        // the three download fields.
        var attachment = await _context.BonusWorkflowLineAttachments
            .AsNoTracking()
            .Where(a => a.Id == request.AttachmentId && a.BonusWorkflowLine.BonusWorkflowDataUserApplicationId == request.UserApplicationId)
            .Select(a => new BonusWorkflowLineAttachmentDownloadResource
            {
                File = a.File,
                FileName = a.FileName,
                ContentType = a.ContentType
            })
            .FirstOrDefaultAsync(cancellationToken);

        // A missing id and an id that belongs to another application both end here with the same
        // 404 result.
        if (attachment == null)
        {
            return Result<BonusWorkflowLineAttachmentDownloadResource>.Failure("Attachment not found.", HttpStatusCode.NotFound);
        }

        return Result.Success(attachment);
    }
}
