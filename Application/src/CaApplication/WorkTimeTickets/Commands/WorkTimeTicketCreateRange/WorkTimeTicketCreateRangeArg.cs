/*
 * One ticket to store: its card id, its timestamp and its ticket type, as read by the range-create
 * handler.
 */
using Domain.Enums;

namespace Application.CaApplication.WorkTimeTickets.Commands.WorkTimeTicketCreateRange;

public class WorkTimeTicketCreateRangeArg
{
    public string CardId { get; set; } = null!;
    public DateTime DateTime { get; set; }
    public WorkTimeTicketType Type { get; set; }
}
