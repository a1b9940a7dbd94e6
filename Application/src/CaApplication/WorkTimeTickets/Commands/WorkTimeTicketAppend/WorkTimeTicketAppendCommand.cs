/*
 * Request carrying one ticket's card, type and day and time as separate strings, with optional
 * device fields; it returns no value.
 */
using Domain.Enums;
using MediatR;

namespace Application.CaApplication.WorkTimeTickets.Commands.WorkTimeTicketAppend;

public class WorkTimeTicketAppendCommand : IRequest
{
    public string CardId { get; set; } = null!;
    public WorkTimeTicketType Type { get; set; }
    public string Day { get; set; } = null!;
    public string Time { get; set; } = null!;
    public string? DeviceId { get; set; }
    public string? DeviceName { get; set; }
}
