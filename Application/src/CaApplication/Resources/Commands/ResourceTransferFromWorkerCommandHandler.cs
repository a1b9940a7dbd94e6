namespace Application.CaApplication.Resources.Commands;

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
using Microsoft.EntityFrameworkCore.Storage;
using Microsoft.Extensions.Logging;
using System.Net;

public sealed class ResourceTransferFromWorkerCommandHandler(
    ICurrentUserService currentUserService,
    IResourceService resourceService,
    IAppDbContext context,
    ILogger<ResourceTransferFromWorkerCommandHandler> logger
) : ICommandHandler<ResourceTransferFromWorkerCommand>
{
    private readonly ICurrentUserService _currentUserService = currentUserService;
    private readonly IResourceService _resourceService = resourceService;
    private readonly IAppDbContext _context = context;
    private readonly ILogger<ResourceTransferFromWorkerCommandHandler> _logger = logger;
    /// <summary>
    /// Decided once per handler instance. If the shared context already has an open transaction,
    /// this handler joins it and leaves commit, rollback and dispose to whoever opened it.
    /// </summary>
    private readonly bool _useTransaction = context.Database.CurrentTransaction == null;

    /// <summary>
    /// Handles the command by taking the given quantity of a resource back from a worker, or removing it from the worker when it is irreclaimable.
    /// </summary>
    /// <remarks>If the resource is not found by the specified identifier, returns a failure result with
    /// status code BadRequest. This method is cancellable via the provided CancellationToken.</remarks>
    /// <param name="command">The command containing resource transfer details, including the resource and worker identifiers, and transfer
    /// quantity.</param>
    /// <param name="cancellationToken">A token that can be used to cancel the operation.</param>
    /// <returns>A Result indicating the outcome of the transfer operation. Returns a success result if the transfer completes
    /// successfully; otherwise, returns a failure result with details of the error.</returns>  
    public async Task<Result> Handle(ResourceTransferFromWorkerCommand command, CancellationToken cancellationToken)
    {
        var companyId = _currentUserService.GetCompanyIdOrThrow();
        var userId = _currentUserService.UserId;

        IDbContextTransaction? transaction = null;

        if (_useTransaction)
        {
            // Serializable isolation keeps two concurrent takes from reading the same holding
            // quantities and both succeeding.
            transaction = await _context.Database.BeginTransactionAsync(System.Data.IsolationLevel.Serializable, cancellationToken);
        }

        try
        {
            var resource = await _context.Resources
                .Include(x => x.Type)
                    .ThenInclude(x => x.Group)
                .Include(x => x.AdditionalResourceFieldValues)
                    .ThenInclude(x => x.Field)
                .Include(x => x.Transfers.Where(t => t.OwnerId == command.WorkerId))
                .FirstOrDefaultAsync(x => x.Id == command.ResourceId && x.CompanyId == companyId, cancellationToken);

            if (resource is null)
            {
                return Result.Failure(["Resource not found"], HttpStatusCode.BadRequest);
            }

            // Operations that come from an application skip the direct-request permission check.
            if (!command.IsApplicationOperation())
            {
                var canCreateUsingDirectRequest = await _resourceService.CanCreateUsingDirectRequestAsync(ResourceOperationType.TransferFromWorker, companyId, resource, cancellationToken);

                if (!canCreateUsingDirectRequest)
                {
                    throw new ValidationException([new ValidationFailure(null, "You cannot create this resource operation without creating an application")]);
                }
            }

            var transfers = resource.Transfers;

            // No rows means the worker holds none of this resource, so there is nothing to take
            // back.
            if (transfers.Count == 0)
                return Result.Failure(["Worker resource not found"], HttpStatusCode.BadRequest);

            // Irreclaimable items are removed from the worker instead of being transferred back.
            var operationReult = command.RemoveIrreclaimable
                ? _resourceService.RemoveFromWorker(transfers, command.Quantity, resource)
                : _resourceService.TransferFromWorker(transfers, command.Quantity, resource);

            if (operationReult.Failed)
            {
                return Result.Failure(operationReult.Errors, HttpStatusCode.BadRequest);
            }

            // Holdings that the service brought to zero are deleted rather than kept as empty
            // rows.
            _context.UserResources.RemoveRange(transfers.Where(x => x.Quantity == 0));

            // This total is taken after the service has adjusted quantities, so it is what the
            // worker still holds of this resource.
            var totalQuantity = transfers.Sum(x => x.Quantity);

            resource.AddDomainEvent(new ResourceChangedEvent(ResourceOperationType.TransferFromWorker, resource, transfers.First(), totalQuantity));

            await _context.SaveChangesAsync(cancellationToken);

            if (_useTransaction)
            {
                await transaction!.CommitAsync(cancellationToken);
            }

            return Result.Success();
        }
        catch (Exception ex)
        {
            if (_useTransaction)
            {
                await transaction!.RollbackAsync(cancellationToken);
            }

            _logger.LogError(ex, ex.Message);
            // Validation failures are rethrown after rollback so callers still see them as
            // validation errors. Every other exception becomes a failure result carrying its
            // message.
            if (ex is ValidationException validationException)
                throw validationException;
            return Result.Failure([ex.Message]);
        }
        finally
        {
            if (_useTransaction)
            {
                await transaction!.DisposeAsync();
            }
        }
    }
}
