/*
 * Returns the broker settings of the current user's company: the client's enabled flag and the
 * user ids of its recipients. Both reads are untracked. A company without a broker client gets a
 * BadRequest failure instead of default settings.
 */
using Application.Abstractions;
using Domain.Broker;
using Domain.Common;
using Domain.TempAbstractions.Messaging;
using Microsoft.EntityFrameworkCore;

namespace Application.CaApplication.Broker.Query;

internal sealed class BrokerGetSettingsQueryHandler(IAppDbContext context, ICurrentUserService currentUserService)
    : IQueryHandler<BrokerGetSettingsQuery, BrokerSettingsResponse>
{
    public async Task<Result<BrokerSettingsResponse>> Handle(BrokerGetSettingsQuery request,
        CancellationToken cancellationToken)
    {
        var brokerClient = await context.BrokerClients
            .AsNoTracking()
            .FirstOrDefaultAsync(x => x.CompanyId == currentUserService.GetCompanyIdOrThrow(),
                cancellationToken);

        if (brokerClient is null)
        {
            return Result.Failure("Broker client not registered. Check web config or ask Contoso.",
                System.Net.HttpStatusCode.BadRequest);
        }

        // Recipients are matched by the client's ClientId, so this is the same set that the
        // settings update command replaces.
        var brokerUserIds = await context.BrokerUserRecipients
            .AsNoTracking()
            .Where(x => x.ClientId == brokerClient.ClientId)
            .Select(x => x.UserId)
            .ToArrayAsync(cancellationToken);

        var response = new BrokerSettingsResponse
        {
            Enabled = brokerClient.Enabled,
            UserIds = brokerUserIds
        };

        return Result<BrokerSettingsResponse>.Success(response);
    }
}
