/*
 * Defines the command that carries the broker's enabled flag and recipient user ids, and the
 * handler that applies it to the current company's broker client. The handler replaces the whole
 * recipient list: it removes every existing recipient, creates one per given id, and saves the
 * flag and both changes in a single commit.
 */
using Application.Abstractions;
using Domain.Broker;
using Domain.Common;
using Domain.TempAbstractions.Messaging;
using Microsoft.EntityFrameworkCore;

namespace Application.CaApplication.Broker.Commands;

public sealed class BrokerUpdateSettingsCommand: ICommand
{
    public bool Enabled { get; init; }
    /// <summary>
    /// Defaults to an empty array, so leaving it out clears every recipient.
    /// </summary>
    public string[] UserIds { get; init; } = [];
}

internal sealed class BrokerUpdateSettingsCommandHandler(
    IAppDbContext context,
    IUnitOfWork unitOfWork,
    ICurrentUserService currentUserService)
    : ICommandHandler<BrokerUpdateSettingsCommand>
{
    public async Task<Result> Handle(BrokerUpdateSettingsCommand request, CancellationToken cancellationToken)
    {
        var companyId = currentUserService.GetCompanyIdOrThrow();

        var brokerClient = await context.BrokerClients
            .FirstOrDefaultAsync(x => x.CompanyId == companyId, cancellationToken);

        if (brokerClient is null)
        {
            return Result.Failure("Broker client not registered. Check web configuration.",
                System.Net.HttpStatusCode.BadRequest);
        }

        brokerClient.Enabled = request.Enabled;

        var oldRecipients = await context.BrokerUserRecipients
            .Where(x => x.ClientId == brokerClient.ClientId)
            .ToArrayAsync(cancellationToken);

        // The removal is only staged here. Both it and the additions below reach the database
        // together at CompleteAsync.
        context.BrokerUserRecipients.RemoveRange(oldRecipients);

        // The ids are not deduplicated, so ["a", "a"] creates two recipients for user a. The
        // sequence is lazy and is enumerated once by AddRange.
        var newRecipients = request.UserIds
            .Select(u => BrokerUserRecipient.Create(u, brokerClient.ClientId));

        context.BrokerUserRecipients.AddRange(newRecipients);

        await unitOfWork.CompleteAsync(cancellationToken);
        return Result.Success();
    }
}
