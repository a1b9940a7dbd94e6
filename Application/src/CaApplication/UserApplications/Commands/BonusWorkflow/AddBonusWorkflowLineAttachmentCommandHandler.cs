/*
 * Stores an uploaded file as an attachment on one line of a user application's bonus workflow. The
 * handler refuses empty uploads and then loads the workflow with its lines and their attachments.
 * It rejects a finalized workflow, and a caller whose permitted level differs from the workflow's
 * current level. It then finds the line, reads the whole file into memory and adds the attachment
 * built from it. After one save it returns the new attachment's id. Each rejection returns a
 * failure result with a status code rather than throwing.
 */
using System.Net;
using Application.Abstractions;
using Application.Core;
using Domain.BonusWorkflow;
using Domain.Common;
using Domain.TempAbstractions.Messaging;
using Microsoft.EntityFrameworkCore;

namespace Application.CaApplication.UserApplications.Commands.BonusWorkflow;

public sealed class AddBonusWorkflowLineAttachmentCommandHandler(
    IAppDbContext context,
    ICurrentUserService currentUserService,
    IBonusWorkflowPermissionService permissionService)
    : ICommandHandler<AddBonusWorkflowLineAttachmentCommand, int>
{
    public async Task<Result<int>> Handle(AddBonusWorkflowLineAttachmentCommand request,
        CancellationToken cancellationToken)
    {
        // Null and zero-length uploads are both refused before any database work is done.
        if (request.File == null || request.File.Length == 0)
        {
            return Result<int>.Failure("File is required.", HttpStatusCode.BadRequest);
        }

        // Lines and their attachments are loaded so that the target line can be found in memory
        // and the new attachment added to its collection.
        var workflow = await context.BonusWorkflowData
            .Include(w => w.UserApplication)
            .Include(w => w.Lines)
            .ThenInclude(l => l.Attachments)
            .FirstOrDefaultAsync(w => w.UserApplicationId == request.UserApplicationId, cancellationToken);

        if (workflow == null)
        {
            return Result<int>.Failure("Bonus workflow not found.", HttpStatusCode.NotFound);
        }

        if (workflow.FinalizedAt != null)
        {
            return Result<int>.Failure("Workflow has already been finalized.", HttpStatusCode.BadRequest);
        }

        // Acting is allowed only when the level granted by the permission service equals the
        // current level exactly; any other level is answered with Forbidden.
        if (permissionService.ResolvePermittedWorkflowLevel(workflow) != workflow.CurrentWorkflowLevel)
        {
            return Result<int>.Failure(
                "You are not permitted to act on this workflow at its current level.", HttpStatusCode.Forbidden);
        }

        // The line is searched only among this workflow's lines, so a line id belonging to another
        // workflow gives NotFound.
        var line = workflow.Lines.FirstOrDefault(l => l.Id == request.LineId);
        if (line == null)
        {
            return Result<int>.Failure(
                $"Bonus workflow line {request.LineId} not found.", HttpStatusCode.NotFound);
        }

        // The upload is fully buffered, and the size passed on below is the length of the copied
        // bytes.
        using var memoryStream = new MemoryStream();
        await request.File.CopyToAsync(memoryStream, cancellationToken);
        var bytes = memoryStream.ToArray();

        BonusWorkflowLineAttachment attachment;
        // Only ArgumentException from the factory becomes BadRequest with its message; other
        // exceptions propagate.
        try
        {
            attachment = BonusWorkflowLineAttachment.Create(
                bytes,
                bytes.Length,
                request.File.FileName,
                request.File.ContentType,
                currentUserService.GetUserIdOrThrow());
        }
        catch (ArgumentException ex)
        {
            return Result<int>.Failure(ex.Message, HttpStatusCode.BadRequest);
        }

        line.AddAttachment(attachment);

        await context.SaveChangesAsync(cancellationToken);

        // The id is read after saving, once the new row has been written.
        return Result.Success(attachment.Id);
    }
}
