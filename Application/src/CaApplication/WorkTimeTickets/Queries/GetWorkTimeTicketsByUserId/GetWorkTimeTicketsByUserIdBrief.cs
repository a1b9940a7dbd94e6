/*
 * A flat result row for a user's work-time tickets, with all four fields held as strings that must
 * be assigned after construction.
 */
namespace Application.CaApplication.WorkTimeTickets.Queries.GetWorkTimeTicketsByUserId;

public class GetWorkTimeTicketsByUserIdBrief
{
    public string DateTime { get; set; } = null!;
    public string CreatedDate { get; set; } = null!;
    public string Type { get; set; } = null!;
    public string CardId { get; set; } = null!;
}
