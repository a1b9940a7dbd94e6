/*
 * MediatR request carrying a user ID and a day string; its handler answers with a collection of
 * GetWorkTimeTicketsByUserIdBrief items.
 */
using System.Collections.Generic;
using MediatR;

namespace Application.CaApplication.WorkTimeTickets.Queries.GetWorkTimeTicketsByUserId;

public record GetWorkTimeTicketsByUserIdCommand(string UserId, string Day) : IRequest<ICollection<GetWorkTimeTicketsByUserIdBrief>>;
