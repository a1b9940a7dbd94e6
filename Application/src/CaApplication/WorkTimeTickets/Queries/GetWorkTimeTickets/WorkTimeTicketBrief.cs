/*
 * Display row for one ticket; every field is a preformatted string rather than a typed value.
 */
namespace Application.CaApplication.WorkTimeTickets.Queries.GetWorkTimeTickets;

public class WorkTimeTicketBrief
{
    public string CardId { get; set; } = null!;
    public string DateTime { get; set; } = null!;
    public string CreatedDate { get; set; } = null!;
    public string Type { get; set; } = null!;
}
