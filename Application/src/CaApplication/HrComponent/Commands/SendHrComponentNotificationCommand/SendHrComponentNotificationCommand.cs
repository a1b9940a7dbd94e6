/*
 * Wraps one company identifier in a MediatR request that returns no response value.
 */
using MediatR;

namespace Application.CaApplication.HrComponent.Commands.SendHrComponentNotificationCommand;

public class SendHrComponentNotificationCommand : IRequest
{
    public SendHrComponentNotificationCommand(Guid companyId)
    {
        CompanyId = companyId;
    }
    public Guid CompanyId { get; set; }
}
