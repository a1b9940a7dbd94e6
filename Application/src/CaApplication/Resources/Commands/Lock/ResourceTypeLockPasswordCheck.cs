/*
 * Checks a password against the lock of one resource type in the current company. The type is read
 * without change tracking, and nothing is modified.
 */
using System.Net;
using Application.Abstractions;
using Domain.Common;
using Microsoft.EntityFrameworkCore;
using Domain.TempAbstractions.Messaging;

namespace Application.CaApplication.Resources.Commands.Lock;

using System.ComponentModel.DataAnnotations;

public sealed record ResourceTypeLockPasswordCheck(
    int Id,
    string Password) : ICommand;

public sealed class ResourceTypeLockPasswordCheckHandler : ICommandHandler<ResourceTypeLockPasswordCheck>

{
    private readonly IAppDbContext _context;
    private readonly ICurrentUserService _currentUserService;

    public ResourceTypeLockPasswordCheckHandler(IAppDbContext context, ICurrentUserService currentUserService)
    {
        _context = context;
        _currentUserService = currentUserService;
    }

    public async Task<Result> Handle(ResourceTypeLockPasswordCheck request, CancellationToken cancellationToken)
    {
        var companyId = _currentUserService.GetCompanyIdOrThrow();
        var type = await _context.ResourceTypes.AsNoTracking().FirstOrDefaultAsync(x => x.Id == request.Id && x.CompanyId == companyId, cancellationToken);

        // A missing type, a type from another company and a failed CheckLockPass all produce the
        // same "Wrong password." BadRequest, so a caller cannot tell these cases apart.
        return type == null || !type.CheckLockPass(request.Password) ? Result.Failure("Wrong password.", HttpStatusCode.BadRequest) : Result.Success();
    }
}
