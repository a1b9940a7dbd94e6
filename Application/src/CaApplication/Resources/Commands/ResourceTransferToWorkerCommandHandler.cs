/*
 * Transfers a quantity of a resource owned by the caller's company to a worker, all inside one
 * serializable database transaction. It loads the resource with its transfers to that worker, its
 * field values and its type with group. It then checks whether a direct request is allowed and
 * records a UserResource entry. The resource service applies the quantity change, a change event
 * is raised, and the work is saved and committed. Errors are returned as Result failures, except
 * validation exceptions, which are rethrown.
 */
using Application.Abstractions;
using Application.CaApplication.Common.Exceptions;
using Domain;
using Domain.Abstractions;
using Domain.Common;
using Domain.Enums;
using Domain.Resources;
using Domain.TempAbstractions.Messaging;
using Domain.ToRemove.ResourceCommands;

using FluentValidation.Results;

using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Logging;

namespace Application.CaApplication.Resources.Commands;

public sealed class ResourceTransferToWorkerCommandHandler(
    ICurrentUserService currentUserService,
    IResourceService resourceService,
    IAppDbContext context,
    ILogger<ResourceTransferToWorkerCommandHandler> logger)
    : ICommandHandler<ResourceTransferToWorkerCommand>
{
    public async Task<Result> Handle(
        ResourceTransferToWorkerCommand command, CancellationToken cancellationToken)
    {
        var companyId = currentUserService.GetCompanyIdOrThrow();
        var userId = currentUserService.UserId!;

        // Serializable isolation stops concurrent transfers from acting on the same stock they
        // read between loading and saving.
        await using var transaction = await context.Database.BeginTransactionAsync(System.Data.IsolationLevel.Serializable, cancellationToken);
        try
        {
            // The filtered Include loads only transfers owned by the target worker, so the sum in
            // the event covers that worker alone.
            var resource = await context.Resources
                .Include(x => x.Transfers.Where(t => t.OwnerId == command.WorkerId))
                .Include(x => x.AdditionalResourceFieldValues).ThenInclude(x => x.Field)
                .Include(x => x.Type)
                .Include(x => x.Type)
                .ThenInclude(x => x.Group)
                .FirstOrDefaultAsync(x => x.Id == command.ResourceId && x.CompanyId == companyId, cancellationToken);

            // Early returns leave the transaction uncommitted, and the await using disposal rolls
            // it back.
            if (resource == null)
                return Result.Failure(["Resource not found"], System.Net.HttpStatusCode.BadRequest);

            if (!command.IsApplicationOperation())
            {
                if (!await resourceService.CanCreateUsingDirectRequestAsync(ResourceOperationType.TransferToWorker, companyId, resource, cancellationToken))
                {
                    // This is thrown inside the try, so the catch rolls back and rethrows it.
                    throw new ValidationException([new ValidationFailure(null, "You cannot create this resource operation without creating an application")]);
                }
            }
            var transferData = UserResource.Create(
                resource,
                userId,
                command.WorkerId,
                DateTime.Now,
                command.ReturnDate);
            context.UserResources.Add(transferData);

            // The UserResource is already tracked, so a failure here returns before SaveChanges
            // and it is never persisted.
            var result = resourceService.TransferToWorker(resource, command.Quantity, transferData);

            if (result.Failed)
                return Result.Failure(result.Errors, System.Net.HttpStatusCode.BadRequest);

            resource.AddDomainEvent(new ResourceChangedEvent(
                ResourceOperationType.TransferToWorker,
                resource,
                transferData,
                resource.Transfers.Sum(x => x.Quantity)
                ));

            await context.SaveChangesAsync(cancellationToken);

            await transaction.CommitAsync(cancellationToken);
            return Result.Success();
        }
        catch (Exception ex)
        {
            await transaction.RollbackAsync(cancellationToken);
            logger.LogError(ex, ex.Message);

            // Validation errors propagate rather than becoming a 500 result.
            if (ex is ValidationException validationException)
                throw validationException;

            return Result.Failure([ex.Message], System.Net.HttpStatusCode.InternalServerError);
        }
    }
}
