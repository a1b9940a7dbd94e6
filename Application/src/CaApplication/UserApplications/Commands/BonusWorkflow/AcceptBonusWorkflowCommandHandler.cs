/*
 * Accepts a bonus workflow at its current level by loading it with its application, lines and
 * history, rejecting it if it is missing, finalized, at board level or outside the caller's
 * permitted level, then writing per-line bonus percents and advancing it. Any
 * InvalidOperationException from the line updates or the level change becomes a 400 result, and
 * SaveChangesAsync is then never reached.
 */
using Application.Abstractions;
using Application.Core;
using Domain.Common;
using Domain.BonusWorkflow;
using Domain.TempAbstractions.Messaging;
using Microsoft.EntityFrameworkCore;

namespace Application.CaApplication.UserApplications.Commands.BonusWorkflow;

public sealed class AcceptBonusWorkflowCommandHandler : ICommandHandler<AcceptBonusWorkflowCommand>
{
    private readonly IAppDbContext _context;
    private readonly ICurrentUserService _currentUserService;
    private readonly IBonusWorkflowPermissionService _permissionService;

    public AcceptBonusWorkflowCommandHandler(
        IAppDbContext context,
        ICurrentUserService currentUserService,
        IBonusWorkflowPermissionService permissionService)
    {
        _context = context;
        _currentUserService = currentUserService;
        _permissionService = permissionService;
    }

    public async Task<Result> Handle(AcceptBonusWorkflowCommand request, CancellationToken cancellationToken)
    {
        var workflow = await _context.BonusWorkflowData
            .Include(w => w.UserApplication)
            .Include(w => w.Lines)
            .Include(w => w.History)
            .FirstOrDefaultAsync(w => w.UserApplicationId == request.UserApplicationId, cancellationToken);

        if (workflow is null)
            return Result.Failure("Bonus workflow not found.", System.Net.HttpStatusCode.NotFound);

        if (workflow.FinalizedAt.HasValue)
            return Result.Failure("Workflow has already been finalized.", System.Net.HttpStatusCode.BadRequest);

        // Board-level workflows cannot advance through this handler, because they are completed by
        // a separate finalize operation.
        if (workflow.CurrentWorkflowLevel == Domain.BonusWorkflow.BonusWorkflowLevel.Board ||
            workflow.CurrentWorkflowLevel == Domain.BonusWorkflow.BonusWorkflowLevel.HrSubstituteForBoard)
            return Result.Failure("Use the finalize endpoint to complete workflows at board level.", System.Net.HttpStatusCode.BadRequest);

        var permittedLevel = _permissionService.ResolvePermittedWorkflowLevel(workflow);
        // The caller may act only when the resolved level equals the current level exactly.
        if (permittedLevel != workflow.CurrentWorkflowLevel)
            return Result.Failure("You are not permitted to act on this workflow at its current level.", System.Net.HttpStatusCode.Forbidden);

        try
        {
            // Lines are updated before MoveToNextLevel so the percents are recorded against the
            // level being left. For example, at FirstLevel they go through
            // SetFirstLevelBonusPercent and then the workflow moves on.
            ApplyLineUpdates(workflow, request.Model.Lines);
            workflow.MoveToNextLevel(_currentUserService.GetUserIdOrThrow(), request.Model.TransitionComment);
        }
        catch (InvalidOperationException ex)
        {
            // The domain exception message is returned to the caller as the failure text.
            return Result.Failure(ex.Message, System.Net.HttpStatusCode.BadRequest);
        }

        await _context.SaveChangesAsync(cancellationToken);

        return Result.Success();
    }

    /// <summary>
    /// A null or empty update list changes no lines, but the workflow is still moved to the next
    /// level.
    /// </summary>
    private static void ApplyLineUpdates(Domain.BonusWorkflow.BonusWorkflowData workflow, List<BonusWorkflowAcceptanceLineResource> updates)
    {
        if (updates is null || updates.Count == 0)
            return;

        // Lines are keyed by Id so each update finds its line in constant time.
        var lineDictionary = workflow.Lines.ToDictionary(l => l.Id);

        foreach (var update in updates)
        {
            // An unknown LineId stops processing, while updates applied earlier in the loop stay
            // changed in memory.
            if (!lineDictionary.TryGetValue(update.LineId, out var line))
                throw new InvalidOperationException($"Bonus workflow line {update.LineId} not found.");

            switch (workflow.CurrentWorkflowLevel)
            {
                case Domain.BonusWorkflow.BonusWorkflowLevel.FirstLevel:
                    line.SetFirstLevelBonusPercent(update.BonusPercent, update.Comment);
                    break;

                case Domain.BonusWorkflow.BonusWorkflowLevel.SecondLevel:
                    line.SetSecondLevelBonusPercent(update.BonusPercent, update.Comment);
                    break;

                // Only FirstLevel and SecondLevel accept line updates, so any other level throws
                // here and the request ends with a 400.
                default:
                    throw new InvalidOperationException($"Cannot update line at workflow level {workflow.CurrentWorkflowLevel} via accept.");
            }
        }
    }
}
