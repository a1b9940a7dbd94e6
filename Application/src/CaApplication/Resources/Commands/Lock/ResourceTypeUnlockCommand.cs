/*
 * Removes the lock from the requested resource types of the current company and tells the
 * requesting user, with a toast, how complete the unlock was. Types are fetched by id and company,
 * and those not locked are dropped in memory. The rest are cleared with SetLock(null) and saved
 * once through the unit of work. If nothing was unlocked, the handler returns success before
 * saving or notifying. Otherwise the count of unlocked types goes to SendMessageToClient.
 */
using Application.Abstractions;
using Application.Core.Models;
using Application.CaApplication.Resources.DTO;
using Application.Signalr;
using Domain.Common;
using Domain.Helpers;
using Microsoft.EntityFrameworkCore;
using Domain.TempAbstractions.Messaging;

namespace Application.CaApplication.Resources.Commands.Lock;

public sealed record ResourceTypeUnlockCommand(ResourceLockModel Model) : ICommand;

public sealed class ResourceTypeUnlockCommandHandler : ICommandHandler<ResourceTypeUnlockCommand>
{
    private readonly IAppDbContext _context;
    private readonly ICurrentUserService _currentUserService;
    private readonly IAppHubService _hubService;
    private readonly IUnitOfWork _unitOfWork;

    public ResourceTypeUnlockCommandHandler(IAppDbContext context, ICurrentUserService currentUserService, IAppHubService hubService,
        IUnitOfWork unitOfWork)
    {
        _context = context;
        _currentUserService = currentUserService;
        _hubService = hubService;
        _unitOfWork = unitOfWork;
    }

    public async Task<Result> Handle(ResourceTypeUnlockCommand request, CancellationToken cancellationToken)
    {
        var companyId = _currentUserService.GetCompanyIdOrThrow();

        var unlockedTypes = 0;

        // The Locked filter runs in memory after ToListAsync. Missing ids and ids of other
        // companies are skipped without error.
        var types = (await _context
                .ResourceTypes
                .Where(x => request.Model.Ids.Contains(x.Id) && x.CompanyId == companyId)
                .ToListAsync(cancellationToken))
            .Where(x => x.Locked).ToArray();

        foreach (var type in types)
        {
            type.SetLock(null);
            _context.ResourceTypes.Update(type);
            unlockedTypes++;
        }


        // No toast is sent on this path, so a request in which no types were locked gets no
        // notification.
        if (unlockedTypes == 0)
            return Result.Success();

        await _unitOfWork.SaveChangesAsync(cancellationToken);

        var userId = _currentUserService.GetUserIdOrThrow();

        await SendMessageToClient(request, companyId, unlockedTypes, cancellationToken, userId);

        return Result.Success();
    }

    /// <summary>
    /// Sends a Success toast only when the unlocked count equals the number of requested ids, and a
    /// Warning with the partial-success key otherwise. For example, with 5 ids of which 3 are
    /// locked, 3 != 5 gives Warning. A duplicated id adds to Ids.Length but can match only one
    /// type, so duplicates also lead to Warning.
    /// </summary>
    private async Task SendMessageToClient(ResourceTypeUnlockCommand request, Guid companyId, int unlockedTypes,
        CancellationToken cancellationToken, string? userId)
    {
        var type = unlockedTypes == request.Model.Ids.Length ? ToastNotificationType.Success : ToastNotificationType.Warning;
        var translationKey = unlockedTypes == request.Model.Ids.Length
            ? StaticTranslations.ToastKeys.ResourceSetUnlockSuccess
            : StaticTranslations.ToastKeys.ResourceSetUnlockPartiallySuccess;

        // The toast is scoped to the company and addressed only to the requesting user.
        await _hubService.SendToastAsync(new ToastNotificationTargeted
                { CompanyId = companyId, Recipients = [userId], TranslationKey = translationKey, Type = type },
            cancellationToken);
    }
}
