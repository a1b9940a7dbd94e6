/*
 * Raises the quantity of one resource belonging to the current user's company, inside a
 * repeatable-read database transaction. The handler loads the resource with its field values,
 * type, group and transfers. For a request that is not an application operation, it first asks the
 * resource service whether a direct add is allowed. The entity then applies the amount, a change
 * event is queued, and the changes are saved and committed. Any exception rolls back and is
 * logged: validation errors are rethrown and the rest become a 500 failure result.
 */
using Application.Abstractions;
using Domain;
using Domain.Common;
using Domain.Enums;
using Domain.TempAbstractions.Messaging;
using Domain.ToRemove.ResourceCommands;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Logging;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Linq.Expressions;
using System.Net;
using System.Threading;
using System.Threading.Tasks;
using Application.CaApplication.Common.Exceptions;
using Domain.Abstractions;
using Domain.Resources;
using Newtonsoft.Json.Linq;

namespace Application.CaApplication.Resources.Commands;

public sealed class AddToResourceCommandHandler : ICommandHandler<AddToResourceCommand>
{
    private IResourceService _resourceService;
    private readonly IAppDbContext _context;
    private readonly ICurrentUserService _currentUserService;
    private readonly ILogger<AddToResourceCommandHandler> _logger;
    public AddToResourceCommandHandler(IResourceService resourceService, IAppDbContext context, ICurrentUserService currentUserService, 
        ILogger<AddToResourceCommandHandler> logger)
    {
        _resourceService = resourceService;
        _context = context;
        _currentUserService = currentUserService;
        _logger = logger;
    }

    public async Task<Result> Handle(AddToResourceCommand command, CancellationToken cancellationToken)
    {
        // This runs before the try block, so if it throws, the error propagates without any
        // transaction being opened.
        var companyId = _currentUserService.GetCompanyIdOrThrow();

        // Under RepeatableRead, the rows read here stay stable until commit, so no concurrent
        // update can change them between the read and the save.
        var transaction = await _context.Database.BeginTransactionAsync(IsolationLevel.RepeatableRead, cancellationToken);
        try
        {
            var resource = await _context.Resources.Include(x => x.AdditionalResourceFieldValues)
                .ThenInclude(x => x.Field)
                .Include(x => x.Type)
                .ThenInclude(x => x.Group)
                .Include(x => x.Transfers)
                .FirstOrDefaultAsync(x => x.CompanyId == companyId && x.Id == command.ResourceId, cancellationToken);

            // This early return, and the one after AddAmount, leave the transaction uncommitted;
            // the finally block only disposes it.
            if (resource is null) return Result.Failure(["Resource not found"]);

            // Only direct requests need the permission check; application operations skip it.
            if (!command.IsApplicationOperation())
            {
                var canCreateOperation =
                    await _resourceService.CanCreateUsingDirectRequestAsync(ResourceOperationType.Add, companyId, resource,
                        cancellationToken);
                if (!canCreateOperation)
                {
                    // The catch below rolls back and logs this exception, then rethrows it rather
                    // than turning it into a 500 result.
                    throw new ValidationException(
                        new List<FluentValidation.Results.ValidationFailure>
                        {
                            new FluentValidation.Results.ValidationFailure(null,
                                $"You cannot create this resource operation without creating an application"),
                        });
                }
            }

            // AddAmount decides whether the quantity is valid; on failure its errors are returned
            // and nothing is saved.
            var result = resource.AddAmount(command.Quantity);
            if (result.Failed) return Result.Failure(result.Errors);

            resource.AddDomainEvent(new ResourceChangedEvent(ResourceOperationType.Add, resource));

            await _context.SaveChangesAsync(cancellationToken);
            // Commit happens only after a successful save, so a failed save never commits.
            await transaction.CommitAsync(cancellationToken);

            return Result.Success();
        }
        catch (Exception e)
        {
            await transaction.RollbackAsync(cancellationToken);
            _logger.LogError(e, e.Message);

            if (e is ValidationException) throw;

            return Result.Failure([e.Message], HttpStatusCode.InternalServerError);
        }
        finally
        {
            await transaction.DisposeAsync();
        }
    }
}
