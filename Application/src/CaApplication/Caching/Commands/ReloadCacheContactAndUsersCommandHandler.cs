/*
 * Refreshes one company's cached data and then tells hub clients to reload. It reloads the
 * structure and contact-module cache, replaces the cached users with those fetched for the
 * company, and then signals the contact-module config and HR component reloads. Each step is
 * awaited in turn, so notifications go out only after both caches are refreshed.
 */
using Application.Core.Container;
using Application.Signalr;
using Application.Core;
using Domain.Common;
using Domain.TempAbstractions.Messaging;

namespace Application.CaApplication.Caching.Commands;

public sealed class ReloadCacheContactAndUsersCommandHandler(
    ICache cache,
    IApplicationUserRepository userRepository,
    ICompanyRepository companyRepository,
    IAppHubService hubService)
    : ICommandHandler<ReloadCacheContactAndUsersCommand>
{
    public async Task<Result> Handle(ReloadCacheContactAndUsersCommand request, CancellationToken cancellationToken)
    {
        var companyIdString = request.CompanyId.ToString();

        await companyRepository.ReloadStructureAndContactModuleCache(companyIdString);
        var activeAccounts = await userRepository.GetAllAsync(request.CompanyId, token: cancellationToken);

        cache.UpdateUsers(activeAccounts);

        await hubService.ReloadContactModuleConfig(companyIdString);
        await hubService.ReloadHrComponents(companyIdString);

        return Result.Success();
    }
}
