/*
 * Deletes one broker news item by id: it loads the entity, calls the entity's own Remove method,
 * marks it deleted in the context, then commits through the unit of work.
 */
using Application.Abstractions;
using Domain.Common;
using Domain.TempAbstractions.Messaging;
using Microsoft.EntityFrameworkCore;

namespace Application.CaApplication.Broker.Commands;

internal sealed class BrokerNewsRemoveCommandHandler(IAppDbContext context, IUnitOfWork unitOfWork)
    : ICommandHandler<BrokerNewsRemoveCommand>
{
    public async Task<Result> Handle(BrokerNewsRemoveCommand request, CancellationToken cancellationToken)
    {
        var brokerNews = await context.BrokerNews.FirstOrDefaultAsync(x => x.Id == request.NewsId, cancellationToken);

        // A missing id gives a BadRequest failure, so sending the command twice for the same id
        // fails the second time.
        if (brokerNews is null)
        {
            return Result.Failure("News already not exist", System.Net.HttpStatusCode.BadRequest);
        }

        brokerNews.Remove();
        context.BrokerNews.Remove(brokerNews);
        await unitOfWork.CompleteAsync(cancellationToken);

        return Result.Success();
    }
}
