/*
 * Replaces the full justification text of one line in a user application's bonus workflow,
 * carrying the new text in the resource model below. The handler loads the workflow with its
 * application and lines, then rejects the request if the workflow is missing, already finalized,
 * or at a level other than the caller's permitted one. Only then does it find the line among the
 * loaded lines, set the text and save.
 */
using System;
using System.Linq;
using System.Net;
using System.Threading;
using System.Threading.Tasks;

using Application.Abstractions;
using Application.Core;

using Domain.BonusWorkflow;
using Domain.Common;
using Domain.TempAbstractions.Messaging;

using MediatR;

using Microsoft.EntityFrameworkCore;

namespace Application.CaApplication.UserApplications.Commands.BonusWorkflow;

/// <summary>
/// Resource model for editing the full justification on a line.
/// </summary>
public sealed class UpdateBonusWorkflowLineFullJustificationResource
{
    /// <summary>
    /// Passed unchanged to the line's setter; this handler makes no null or blank check on it.
    /// </summary>
    public string? FullJustification { get; set; }
}

public sealed class UpdateBonusWorkflowLineFullJustificationCommandHandler
    : ICommandHandler<UpdateBonusWorkflowLineFullJustificationCommand>
{
    private readonly IAppDbContext _context;

    private readonly IBonusWorkflowPermissionService _permissionService;

    public UpdateBonusWorkflowLineFullJustificationCommandHandler(
        IAppDbContext context,
        IBonusWorkflowPermissionService permissionService)
    {
        _context = context;
        _permissionService = permissionService;
    }

    public async Task<Result> Handle(UpdateBonusWorkflowLineFullJustificationCommand request, CancellationToken cancellationToken)
    {
        var workflow = await _context.BonusWorkflowData
            .Include(w => w.UserApplication)
            .Include(w => w.Lines)
            .FirstOrDefaultAsync(w => w.UserApplicationId == request.UserApplicationId, cancellationToken);

        if (workflow == null)
        {
            return Result.Failure("Bonus workflow not found.", HttpStatusCode.NotFound);
        }

        // This runs before the permission check, so a finalized workflow returns 400 even to a
        // caller who is not permitted.
        if (workflow.FinalizedAt != null)
        {
            return Result.Failure("Workflow has already been finalized.", HttpStatusCode.BadRequest);
        }

        var permitted = _permissionService.ResolvePermittedWorkflowLevel(workflow);

        if (permitted != workflow.CurrentWorkflowLevel)
        {
            return Result.Failure(
                "You are not permitted to act on this workflow at its current level.",
                HttpStatusCode.Forbidden);
        }

        // The search covers only this workflow's loaded lines, so an id belonging to another
        // workflow's line is reported as not found.
        var line = workflow.Lines.FirstOrDefault(l => l.Id == request.LineId);

        if (line == null)
        {
            return Result.Failure($"Bonus workflow line {request.LineId} not found.", HttpStatusCode.NotFound);
        }

        line.SetFullJustification(request.Model.FullJustification);

        // Persists the line change tracked through the loaded workflow graph; nothing is written
        // on any earlier failure path.
        await _context.SaveChangesAsync(cancellationToken);

        return Result.Success();
    }
}
