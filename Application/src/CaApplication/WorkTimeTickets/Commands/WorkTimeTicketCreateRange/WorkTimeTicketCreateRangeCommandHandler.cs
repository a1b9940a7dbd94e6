/*
 * Stores a batch of tickets for the caller's company in a single save. Each argument becomes a
 * WorkTimeTicket stamped with the current user's CompanyId and a trimmed card id. All of them are
 * added to the context together and persisted by one SaveChangesAsync call, and then the count is
 * logged.
 */
using Application.Abstractions;
using Domain;
using MediatR;
using Microsoft.Extensions.Logging;

namespace Application.CaApplication.WorkTimeTickets.Commands.WorkTimeTicketCreateRange;

public class WorkTimeTicketCreateRangeCommandHandler : IRequestHandler<WorkTimeTicketCreateRangeCommand>
{
    private readonly IAppDbContext _context;
    private readonly ICurrentUserService _currentUserService;
    private readonly ILogger<WorkTimeTicketCreateRangeCommandHandler> _logger;

    public WorkTimeTicketCreateRangeCommandHandler(IAppDbContext context,
        ICurrentUserService currentUserService, ILogger<WorkTimeTicketCreateRangeCommandHandler> logger)
    {
        _context = context;
        _currentUserService = currentUserService;
        _logger = logger;
    }

    public async Task Handle(WorkTimeTicketCreateRangeCommand request, CancellationToken cancellationToken)
    {
        // An empty batch returns before touching the context, so nothing is added, saved or
        // logged.
        if (request.Tickets.Count == 0)
        {
            return;
        }
        
        var tickets = request.Tickets.Select(x => new WorkTimeTicket
            {
                CompanyId = _currentUserService.CompanyId,
                CardId = x.CardId.Trim(),
                Type = x.Type,
                DateTime = x.DateTime
            })
            .ToList();

        _context.WorkTimeTickets.AddRange(tickets);

        await _context.SaveChangesAsync(cancellationToken);

        // Reached only after a successful save; an exception from SaveChangesAsync skips this, so
        // a batch that was not stored is never logged.
        _logger.LogInformation($"Added {tickets.Count} tickets.");
    }
}
