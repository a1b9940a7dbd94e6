/*
 * Writes off an irreclaimable resource belonging to the current user's company. It opens a
 * repeatable-read transaction and loads the resource with its field values, type and transfers.
 * When the command does not come from an application, it checks the direct-request policy. It then
 * attaches a domain event, saves and commits. A missing resource returns a failure, a validation
 * failure is rethrown after rollback and logging, and any other exception becomes a BadRequest
 * failure.
 */
using Application.Abstractions;
using Application.CaApplication.Common.Exceptions;
using Domain.Abstractions;
using Domain.Common;
using Domain.Enums;
using Domain.Resources;
using Domain.TempAbstractions.Messaging;
using Domain.ToRemove.ResourceCommands;
using FluentValidation.Results;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Storage;
using Microsoft.Extensions.Logging;
using System.Data;
using System.Net;

namespace Application.CaApplication.Resources.Commands;

public sealed class RemoveIrreclaimableResourceCommandHandler(IResourceService resourceService, IAppDbContext context,
    ILogger<RemoveIrreclaimableResourceCommandHandler> logger, ICurrentUserService currentUserService)
    : ICommandHandler<RemoveIrreclaimableResourceCommand>
{
    private readonly IResourceService resourceService = resourceService;
    private readonly IAppDbContext context = context;
    private readonly ILogger<RemoveIrreclaimableResourceCommandHandler> logger = logger;
    private readonly ICurrentUserService currentUserService = currentUserService;

    public async Task<Result> Handle(RemoveIrreclaimableResourceCommand command, CancellationToken cancellationToken)
    {
        // Resolved before the try block, so if this throws, the exception propagates without
        // reaching the rollback or logging below.
        var companyId = currentUserService.GetCompanyIdOrThrow();
        // Repeatable read keeps the resource row stable between the direct-request check and
        // saving the event.
        await using var transaction =
            await context.Database.BeginTransactionAsync(IsolationLevel.RepeatableRead, cancellationToken);

        try
        {
            // Filtering on both company and id means a resource owned by another company is
            // reported as not found rather than as forbidden.
            var resource = await context.Resources.Include(x => x.AdditionalResourceFieldValues)
                .ThenInclude(x => x.Field).Include(x => x.Type).Include(x => x.Transfers)
                .FirstOrDefaultAsync(x => x.CompanyId == companyId && x.Id == command.ResourceId, cancellationToken);
            if (resource == null)
            {
                return Result.Failure(["Resource not found"]);
            }

            // Requests not coming from an approval workflow are allowed only where policy permits
            // a direct request.
            if (!command.IsApplicationOperation())
            {
                if (!await resourceService.CanCreateUsingDirectRequestAsync(ResourceOperationType.Remove, companyId,
                        resource, cancellationToken))
                {
                    // Thrown inside the try, so the catch below rolls back the transaction and
                    // logs it before rethrowing.
                    throw new ValidationException(
                    [
                        new ValidationFailure(null, "You cannot create this resource operation without creating an application"),
                    ]);
                }
            }

            // The write-off is recorded only as a domain event; saving inside the transaction
            // persists it with the resource.
            resource.AddDomainEvent(new RemovingIrreclaimableResourceEvent(command));
            await context.SaveChangesAsync(cancellationToken);
            // Reached only after the save succeeds; a failed save or commit falls into the catch
            // instead.
            await transaction.CommitAsync(cancellationToken);
            return Result.Success();
        }
        catch (Exception e)
        {
            await transaction.RollbackAsync(cancellationToken);

            logger.LogError(e, e.Message);
            if (e is ValidationException ex)
            {
                // Rethrowing with "throw ex" resets the stack trace; it was already logged above.
                throw ex;
            }

            // Every non-validation exception, including database errors, is returned as BadRequest
            // carrying the exception's own message.
            return Result.Failure([e.Message], HttpStatusCode.BadRequest);
        }
    }
}
