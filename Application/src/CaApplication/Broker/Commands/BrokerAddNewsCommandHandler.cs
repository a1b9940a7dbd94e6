/*
 * Handles the broker news add command by passing its message and cancellation token to the broker
 * client service and returning that service's result unchanged.
 */
using Domain.Common;
using Domain.TempAbstractions.Messaging;

namespace Application.CaApplication.Broker.Commands
{
    public sealed class BrokerAddNewsCommandHandler(IBrokerClientService brokerClientService)
        : ICommandHandler<BrokerNewsAddCommand>
    {
        public Task<Result> Handle(BrokerNewsAddCommand request, CancellationToken cancellationToken)
        {
            return brokerClientService.ReceiveMessage(request.Message, cancellationToken);
        }
    }
}
