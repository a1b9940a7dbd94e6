/*
 * MediatR command carrying a collection of WorkTimeTicketCreateRangeArg entries in one request;
 * its handler returns no result value.
 */
using System.Collections.Generic;
using MediatR;

namespace Application.CaApplication.WorkTimeTickets.Commands.WorkTimeTicketCreateRange
{
    public record WorkTimeTicketCreateRangeCommand(ICollection<WorkTimeTicketCreateRangeArg> Tickets) : IRequest;
}
