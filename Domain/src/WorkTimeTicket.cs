/*
 * One card event: the card id, when it happened, its ticket type and an optional company.
 */
using Domain.Abstractions;
using Domain.Enums;

namespace Domain;

public class WorkTimeTicket : BaseAuditableEntity
{
    public string CardId { get; set; } = default!;
    public DateTime DateTime { get; set; }
    public WorkTimeTicketType Type { get; set; }
    public Guid? CompanyId { get; set; }
    public Company? Company { get; set; }
}
