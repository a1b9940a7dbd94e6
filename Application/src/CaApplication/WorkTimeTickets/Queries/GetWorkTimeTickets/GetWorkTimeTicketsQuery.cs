/*
 * MediatR query that passes a start date as a plain string and expects a collection of
 * WorkTimeTicketBrief items.
 */
using System.Collections.Generic;
using MediatR;

namespace Application.CaApplication.WorkTimeTickets.Queries.GetWorkTimeTickets
{
    public record GetWorkTimeTicketsQuery(string StartDate) : IRequest<ICollection<WorkTimeTicketBrief>>;
}
