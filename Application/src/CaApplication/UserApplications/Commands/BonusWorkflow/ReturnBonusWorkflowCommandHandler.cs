/*
 * Sends the bonus workflow of one user application back to its previous level. The handler first
 * requires a non-blank comment. It then loads the workflow with its application, lines and
 * history, and lets the caller act only when their resolved level equals the workflow's current
 * level. The domain method performs the return, any InvalidOperationException it throws becomes a
 * 400 result, and changes are saved only after it succeeds.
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

using Microsoft.EntityFrameworkCore;

namespace Application.CaApplication.UserApplications.Commands.BonusWorkflow;

public sealed class ReturnBonusWorkflowCommandHandler
    : ICommandHandler<ReturnBonusWorkflowCommand>
{
    private readonly IAppDbContext _context;

    private readonly ICurrentUserService _currentUserService;

    private readonly IBonusWorkflowPermissionService _permissionService;

    public ReturnBonusWorkflowCommandHandler(
        IAppDbContext context,
        ICurrentUserService currentUserService,
        IBonusWorkflowPermissionService permissionService)
    {
        _context = context;
        _currentUserService = currentUserService;
        _permissionService = permissionService;
    }

    public async Task<Result> Handle(ReturnBonusWorkflowCommand request, CancellationToken cancellationToken)
    {
        // Whitespace-only comments are rejected as well, before any database query runs.
        if (string.IsNullOrWhiteSpace(request.Model.Comment))
        {
            return Result.Failure("Return comment is required.", HttpStatusCode.BadRequest);
        }

        var workflow = await _context.BonusWorkflowData
            .Include(w => w.UserApplication)
            .Include(w => w.Lines)
            .Include(w => w.History)
            .FirstOrDefaultAsync(w => w.UserApplicationId == request.UserApplicationId, cancellationToken);

        if (workflow == null)
        {
            return Result.Failure("Bonus workflow not found.", HttpStatusCode.NotFound);
        }

        var permitted = _permissionService.ResolvePermittedWorkflowLevel(workflow);

        // Permission is an exact match: a resolved level above or below the current level both
        // yield 403.
        if (permitted != workflow.CurrentWorkflowLevel)
        {
            return Result.Failure(
                "You are not permitted to act on this workflow at its current level.",
                HttpStatusCode.Forbidden);
        }

        try
        {
            // Only InvalidOperationException is mapped to a result; any other exception type
            // propagates and nothing is saved.
            workflow.ReturnToPreviousLevel(_currentUserService.GetUserIdOrThrow(), request.Model.Comment);
        }
        catch (InvalidOperationException ex)
        {
            return Result.Failure(ex.Message, HttpStatusCode.BadRequest);
        }

        // Reached only when the domain return succeeded, so a failed return never persists partial
        // changes.
        await _context.SaveChangesAsync(cancellationToken);

        return Result.Success();
    }
}
