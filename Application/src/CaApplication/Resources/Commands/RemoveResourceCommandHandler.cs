/*
 * Removes a requested amount from one of the current user's company's resources and deletes the
 * resource once nothing is left and it has no transfers. The company id scopes the lookup. A
 * service check decides whether a removal that is not an application operation may proceed. The
 * change is saved inside a serializable transaction that the handler opens itself only when no
 * transaction is already open on the context. Validation errors are rethrown, while any other
 * exception is logged and returned as a BadRequest failure.
 */
using System.Net;
using Application.Abstractions;
using Application.CaApplication.Common.Exceptions;
using Domain.Common;
using Domain.Enums;
using Domain.Resources;
using Domain.TempAbstractions.Messaging;
using Domain.ToRemove.ResourceCommands;
using FluentValidation.Results;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Storage;
using Microsoft.Extensions.Logging;

namespace Application.CaApplication.Resources.Commands;

public sealed class RemoveResourceCommandHandler : ICommandHandler<RemoveResourceCommand>
{
    private readonly IResourceService _resourceService;

    private readonly IAppDbContext _context;
    private readonly ICurrentUserService _currentUserService;
    private readonly ILogger<RemoveResourceCommandHandler> _logger;

    /// <summary>
    /// True when this handler owns the transaction and must commit, roll back and dispose it; false
    /// when it joins a caller's transaction and leaves those steps to the caller.
    /// </summary>
    private readonly bool _useTransaction;

    public RemoveResourceCommandHandler(IResourceService resourceService, IAppDbContext context,
        ICurrentUserService currentUserService, ILogger<RemoveResourceCommandHandler> logger)
    {
        _resourceService = resourceService;
        _context = context;
        _currentUserService = currentUserService;
        _logger = logger;
        // This is decided once at construction, so a transaction started on the context after the
        // handler is built is not seen.
        _useTransaction = _context.Database.CurrentTransaction == null;
    }

    public async Task<Result> Handle(RemoveResourceCommand command, CancellationToken cancellationToken)
    {
        var companyId = _currentUserService.GetCompanyIdOrThrow();

        IDbContextTransaction? transaction = null;
        if (_useTransaction)
        {
            transaction = await _context.Database.BeginTransactionAsync(System.Data.IsolationLevel.Serializable, cancellationToken);
        }

        try
        {
            var resource = await _context.Resources
                .Include(x => x.AdditionalResourceFieldValues).ThenInclude(x => x.Field)
                .Include(x => x.Type).ThenInclude(x => x.Group)
                .Include(x => x.Transfers)
                .FirstOrDefaultAsync(x => x.CompanyId == companyId && x.Id == command.ResourceId, cancellationToken);
            if (resource is null)
            {
                // This returns without committing, so the finally block's dispose discards the
                // still-empty owned transaction.
                return Result.Failure(["Resource not found"]);
            }
            
            // The permission check runs only for direct requests; the thrown ValidationException
            // is caught below, rolled back and rethrown.
            if (!command.IsApplicationOperation() &&
                !await _resourceService.CanCreateUsingDirectRequestAsync(ResourceOperationType.Outcome, companyId, resource, cancellationToken))
            {
                throw new ValidationException([new ValidationFailure(null, "You cannot create this resource operation without creating an application")]);
            }

            var quantity = command.Quantity;
            var withdrawalReason = command.WithdrawalReason;
            // The command's values are copied into locals because the method takes them by
            // reference.
            var result = resource.RemoveAmount(ref quantity, ref withdrawalReason);

            if (result.Failed)
            {
                return Result.Failure(result.Errors);
            }

            resource.AddDomainEvent(new ResourceChangedEvent(ResourceOperationType.Outcome, resource));
            // The event is added before the possible removal, so it is raised even when the
            // resource row is deleted.
            if (resource.Transfers.Count == 0 && resource.Quantity == 0)
                _context.Resources.Remove(resource);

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

            // Validation failures propagate to the caller, and every other exception becomes a
            // failed result.
            if (ex is ValidationException vex) throw vex;
            return Result.Failure([ex.Message], HttpStatusCode.BadRequest);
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
