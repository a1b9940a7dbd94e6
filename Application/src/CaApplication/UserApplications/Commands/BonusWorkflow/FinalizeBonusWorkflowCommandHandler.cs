/*
 * Closes a user application's bonus workflow at its last level and moves the application on. The
 * handler loads the workflow with its lines, history and application. It refuses a workflow that
 * is finalized, one not at Board or HrSubstituteForBoard, and a caller whose permitted level
 * differs from the current one. Otherwise it applies the request's board bonus percents, finalizes
 * the workflow, updates the application's status and acceptance history and raises an accepted
 * event. Everything is stored by one SaveChangesAsync call, and only afterwards is the cached
 * application for that id reloaded.
 */
using System.Net;
using Application.Abstractions;
using Application.Core;
using Application.Core.Solid.Cache;
using Application.Core.Repositories.Calendar;
using Domain;
using Domain.BonusWorkflow;
using Domain.Common;
using Domain.Enums;
using Domain.TempAbstractions.Messaging;
using Domain.UserApplications;
using Microsoft.EntityFrameworkCore;

namespace Application.CaApplication.UserApplications.Commands.BonusWorkflow;

public sealed class FinalizeBonusWorkflowCommandHandler(
    IAppDbContext context,
    ICurrentUserService currentUserService,
    IBonusWorkflowPermissionService permissionService,
    ICacheService<UserApplication, UserApplicationCacheModel> userApplicationCache)
    : ICommandHandler<FinalizeBonusWorkflowCommand>
{
    public async Task<Result> Handle(FinalizeBonusWorkflowCommand request, CancellationToken cancellationToken)
    {
        var workflow = await context.BonusWorkflowData
            .Include(w => w.Lines)
            .Include(w => w.History)
            .Include(w => w.UserApplication)
            .FirstOrDefaultAsync(w => w.UserApplicationId == request.UserApplicationId, cancellationToken);

        if (workflow == null)
        {
            return Result.Failure("Bonus workflow not found.", HttpStatusCode.NotFound);
        }

        if (workflow.FinalizedAt != null)
        {
            return Result.Failure("Workflow has already been finalized.", HttpStatusCode.BadRequest);
        }

        // Only the Board or HR-substitute-for-board level may finalize; earlier levels must be
        // accepted forward first.
        if (workflow.CurrentWorkflowLevel != BonusWorkflowLevel.Board
            && workflow.CurrentWorkflowLevel != BonusWorkflowLevel.HrSubstituteForBoard)
        {
            return Result.Failure(
                $"Workflow at level {workflow.CurrentWorkflowLevel} cannot be finalized; accept it to the board first.",
                HttpStatusCode.BadRequest);
        }

        if (permissionService.ResolvePermittedWorkflowLevel(workflow) != workflow.CurrentWorkflowLevel)
        {
            return Result.Failure(
                "You are not permitted to act on this workflow at its current level.", HttpStatusCode.Forbidden);
        }

        // The three steps run in this order inside one try. An unknown line id, a missing
        // application or any InvalidOperationException from the domain methods returns BadRequest
        // before saving, so none of the in-memory changes made so far are written.
        try
        {
            ApplyLineUpdates(workflow, request.Model.Lines);

            workflow.FinalizeWorkflow(currentUserService.GetUserIdOrThrow());

            FinalizeUserApplication(workflow.UserApplication, currentUserService.GetUserIdOrThrow());
        }
        catch (InvalidOperationException ex)
        {
            return Result.Failure(ex.Message, HttpStatusCode.BadRequest);
        }

        await context.SaveChangesAsync(cancellationToken);

        // The cache is refreshed only after the save, so it is loaded from the stored state of
        // this one application.
        await userApplicationCache.LoadByCondition(
            a => a.Id == request.UserApplicationId, context, true, cancellationToken);

        return Result.Success();
    }

    /// <summary>
    /// A null application throws InvalidOperationException, which Handle turns into a BadRequest
    /// result.
    /// </summary>
    private static void FinalizeUserApplication(UserApplication? application, string currentUserId)
    {
        if (application == null)
        {
            throw new InvalidOperationException("User application not found for bonus workflow.");
        }

        application.Status = ApplicationStatus.AkceptacjaPrzelozonego;

        // The history entry uses local time from DateTime.Now and records the same status that was
        // just set.
        application.Acceptances.Add(new AcceptanceHistory
        {
            DateTime = DateTime.Now,
            UserId = currentUserId,
            Status = ApplicationStatus.AkceptacjaPrzelozonego,
            Note = "Bonus workflow finalized"
        });

        // ClearAcceptance runs after the history entry is added, and the accepted event is raised
        // last.
        application.ClearAcceptance();

        application.AddDomainEvent(new UserApplicationAcceptedEvent(application));
    }

    private static void ApplyLineUpdates(
        BonusWorkflowData workflow,
        List<BonusWorkflowAcceptanceLineResource>? updates)
    {
        if (updates == null || updates.Count == 0)
        {
            return;
        }

        var linesById = workflow.Lines.ToDictionary(l => l.Id);

        foreach (var update in updates)
        {
            if (!linesById.TryGetValue(update.LineId, out var line))
            {
                throw new InvalidOperationException($"Bonus workflow line {update.LineId} not found.");
            }

            // The update is applied once per entry, in list order, so repeated entries for one
            // line each reach SetBoardBonusPercent.
            line.SetBoardBonusPercent(update.BonusPercent, update.Comment);
        }
    }
}
