/*
 * Deletes one bonus workflow line attachment by its id. The attachment is loaded together with its
 * line, the line's workflow and the workflow's application. The delete goes ahead only if the
 * workflow is not finalized and the caller's permitted level equals the workflow's current level,
 * and it is saved at once.
 */
using System.Net;
using Application.Abstractions;
using Application.Core;
using Domain.BonusWorkflow;
using Domain.Common;
using Domain.TempAbstractions.Messaging;
using Microsoft.EntityFrameworkCore;

namespace Application.CaApplication.UserApplications.Commands.BonusWorkflow;

public sealed class RemoveBonusWorkflowLineAttachmentCommandHandler(
    IAppDbContext context,
    IBonusWorkflowPermissionService permissionService)
    : ICommandHandler<RemoveBonusWorkflowLineAttachmentCommand>
{
    public async Task<Result> Handle(RemoveBonusWorkflowLineAttachmentCommand request,
        CancellationToken cancellationToken)
    {
        // The navigation chain is loaded so that the owning workflow's state and level can be
        // checked from the attachment alone.
        var attachment = await context.BonusWorkflowLineAttachments
            .Include(a => a.BonusWorkflowLine)
            .ThenInclude(l => l.BonusWorkflowData)
            .ThenInclude(w => w.UserApplication)
            .FirstOrDefaultAsync(a => a.Id == request.AttachmentId, cancellationToken);

        if (attachment == null)
        {
            return Result.Failure("Attachment not found.", HttpStatusCode.NotFound);
        }

        var workflow = attachment.BonusWorkflowLine.BonusWorkflowData;

        if (workflow.FinalizedAt != null)
        {
            return Result.Failure("Workflow has already been finalized.", HttpStatusCode.BadRequest);
        }

        if (permissionService.ResolvePermittedWorkflowLevel(workflow) != workflow.CurrentWorkflowLevel)
        {
            return Result.Failure(
                "You are not permitted to act on this workflow at its current level.", HttpStatusCode.Forbidden);
        }

        // The attachment is removed through the context's set directly rather than through the
        // line's collection.
        context.BonusWorkflowLineAttachments.Remove(attachment);

        await context.SaveChangesAsync(cancellationToken);

        return Result.Success();
    }
}
