/*
 * Clears the lock on every requested resource type of the current company. It does not check a
 * password or whether the type is locked. Unlike the unlock handler, it skips no types, does not
 * count them and sends no toast.
 */
using Application.Abstractions;
using Application.Core.Container;
using Application.CaApplication.Resources.DTO;
using Application.Signalr;
using DevExtreme.AspNet.Data.ResponseModel;
using Domain.Common;
using Microsoft.EntityFrameworkCore;
using Domain.TempAbstractions.Messaging;

namespace Application.CaApplication.Resources.Commands.Lock;

public sealed record ResourceTypeResetLockCommand(ResourceLockModel Model) : ICommand;

public sealed class ResourceTypeResetLockCommandHandler : ICommandHandler<ResourceTypeResetLockCommand>
{
    private readonly IAppDbContext _context;
    private readonly ICurrentUserService _currentUserService;
    private readonly IAppHubService _hubService;
    private readonly ICache _cache;
    private readonly IUnitOfWork _unitOfWork;

    public ResourceTypeResetLockCommandHandler(IAppDbContext context, ICurrentUserService currentUserService, IAppHubService hubService,
        ICache cache, IUnitOfWork unitOfWork)
    {
        _context = context;
        _currentUserService = currentUserService;
        _hubService = hubService;
        _cache = cache;
        _unitOfWork = unitOfWork;
    }

    public async Task<Result> Handle(ResourceTypeResetLockCommand request, CancellationToken cancellationToken)
    {
        var companyId = _currentUserService.GetCompanyIdOrThrow();

        // Ids that are missing or belong to another company are ignored without error.
        var types = await _context.ResourceTypes.Where(x => request.Model.Ids.Contains(x.Id) && x.CompanyId == companyId).ToListAsync(cancellationToken);

        foreach (var type in types)
        {
            // Passing null to SetLock is the same call the unlock handler uses to clear a lock.
            // Here it is applied even to types that are not locked.
            type.SetLock(null);
            _context.ResourceTypes.Update(type);
        }

        // This save runs even when the query matched no types.
        await _unitOfWork.SaveChangesAsync(cancellationToken);

        var userId = _currentUserService.GetUserIdOrThrow();

        return Result.Success();
    }
}
