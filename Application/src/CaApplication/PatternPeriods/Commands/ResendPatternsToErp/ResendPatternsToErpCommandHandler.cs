/*
 * Resets failed ERP sends for the current user's company by loading PatternPeriodApplicationUser
 * rows with ErpStatus BladWyslania inside the requested window. It sets each to
 * OczekiwanieNaWysylke, clears its error, stamps the update time and saves them together.
 */
using Application.Abstractions;
using Domain.Common;
using MediatR;
using Microsoft.EntityFrameworkCore;

namespace Application.CaApplication.PatternPeriods.Commands.ResendPatternsToErp;

public class ResendPatternsToErpCommandHandler : IRequestHandler<ResendPatternsToErpCommand>
{
    private readonly IAppDbContext _context;
    private readonly ICurrentUserService _currentUserService;

    public ResendPatternsToErpCommandHandler(
        IAppDbContext context,
        ICurrentUserService currentUserService)
    {
        _context = context;
        _currentUserService = currentUserService;
    }

    public async Task Handle(ResendPatternsToErpCommand request, CancellationToken cancellationToken)
    {
        var startDate = request.StartDate.ToDateTime();
        var endDate = request.EndDate.ToDateTime();

        // A row matches only if it starts on or after startDate and has no EndDate or ends by
        // endDate, so a row that began before the window is skipped even if it runs into it.
        var patterns = await _context.PatternPeriodApplicationUser
            .Where(c => c.ErpStatus == ErpStatus.BladWyslania)
            .Where(c => c.PatternPeriod.CompanyId == _currentUserService.CompanyId)
            .Where(c => c.StartDate >= startDate)
            .Where(c => c.EndDate == null || c.EndDate <= endDate)
            .ToListAsync(cancellationToken);

        foreach (var p in patterns)
        {
            p.ErpStatus = ErpStatus.OczekiwanieNaWysylke;
            p.ErpError = null;
            p.LastUpdateDate = DateTime.Now;
        }

        // One save writes every changed row together; with no matches nothing changes.
        await _context.SaveChangesAsync(cancellationToken);
    }
}
