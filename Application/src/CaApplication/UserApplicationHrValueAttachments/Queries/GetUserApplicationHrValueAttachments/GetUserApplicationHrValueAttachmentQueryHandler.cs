/*
 * Lists a user application's stored attachments whose definition id is in the query's filter list,
 * returning each one with its file bytes as a data URI. Rows are read untracked, then projected in
 * memory after the database query completes.
 */
using Application.Abstractions;
using MediatR;
using Microsoft.EntityFrameworkCore;

namespace Application.CaApplication.UserApplicationHrValueAttachments.Queries.GetUserApplicationHrValueAttachments;

public class GetUserApplicationHrValueAttachmentQueryHandler : IRequestHandler<GetUserApplicationHrValueAttachmentsQuery, IEnumerable<UserApplicationHrValueAttachmentBrief>>
{
    private readonly IAppDbContext _context;

    public GetUserApplicationHrValueAttachmentQueryHandler(IAppDbContext context)
    {
        _context = context;
    }

    public async Task<IEnumerable<UserApplicationHrValueAttachmentBrief>> Handle(GetUserApplicationHrValueAttachmentsQuery request,
        CancellationToken cancellationToken)
    {
        // Rows with no AttachmentDefinitionId never match, and an empty filter list returns
        // nothing. The projection is lazy, so the base64 conversion runs again on each enumeration
        // of the result. A Type of image/png gives a Blob starting data:image/png;base64,.
        return (await _context.UserApplicationHrValueAttachments.Where(x => x.UserApplicationId == request.UserApplicationId)
            .Where(x => x.AttachmentDefinitionId.HasValue && request.FilterAttachmentDefinitionIds.Contains(x.AttachmentDefinitionId.Value))
            .AsNoTracking()
           .ToListAsync(cancellationToken)).Select(x => new UserApplicationHrValueAttachmentBrief
           {
               Blob = "data:" + x.Type + ";base64," + Convert.ToBase64String(x.File),
               Size = x.Size,
               Type = x.Type,
               FileName = x.FileName,
               HrComponentModelId = x.HrComponentModelId,
               HrComponentModelParentId = x.HrComponentModelParentId,
               Order = x.Order
           });
    }
}
