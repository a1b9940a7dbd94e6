/*
 * Locks the requested resource types of the current company with the password from the request.
 * Types are fetched by id and company, and any already locked are dropped. Each remaining type
 * gets SetLock with the password and is marked updated, then the unit of work saves them once.
 * When nothing needed locking, the handler returns success without saving.
 */
using Application.Abstractions;
using Application.Signalr;
using Domain.Common;
using Domain.Helpers;
using Microsoft.EntityFrameworkCore;
using Domain.TempAbstractions.Messaging;

namespace Application.CaApplication.Resources.Commands.Lock;

public sealed class ResourceTypeLockCommandHandler : ICommandHandler<ResourceTypeLockCommand>
{
    private readonly IAppDbContext _context;
    private readonly ICurrentUserService _currentUserService;
    private readonly IAppHubService _hubService;
    private readonly IUnitOfWork _unitOfWork;

    public ResourceTypeLockCommandHandler(IAppDbContext context, ICurrentUserService currentUserService, IAppHubService hubService,
        IUnitOfWork unitOfWork)
    {
        _context = context;
        _currentUserService = currentUserService;
        _hubService = hubService;
        _unitOfWork = unitOfWork;
    }

    public async Task<Result> Handle(ResourceTypeLockCommand request, CancellationToken cancellationToken)
    {
        var companyId = _currentUserService.GetCompanyIdOrThrow();

        var lockedTypes = 0;

        // The Locked filter runs in memory after ToListAsync. Ids that don't exist or belong to
        // another company are skipped without error.
        var types = (await _context
                .ResourceTypes
                .Where(x => request.Model.Ids.Contains(x.Id) && x.CompanyId == companyId)
                .ToListAsync(cancellationToken))
            .Where(x => !x.Locked)
            .ToArray();

        foreach (var type in types)
        {
            type.SetLock(request.Model.Password);
            _context.ResourceTypes.Update(type);
            lockedTypes++;
        }

        // For example, three requested ids that are all already locked leave lockedTypes at 0, so
        // the method returns before any save.
        if (lockedTypes == 0)
            return Result.Success();

        await _unitOfWork.SaveChangesAsync(cancellationToken);

        var userId = _currentUserService.GetUserIdOrThrow();

        return Result.Success();
    }
}
