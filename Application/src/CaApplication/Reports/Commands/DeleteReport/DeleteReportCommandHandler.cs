/*
 * Deletes a report together with its dependent rows. It loads the report with its items, accesses
 * and access groups, checks that it belongs to the current user's company, marks them all for
 * removal and commits them in a single SaveChangesAsync call.
 */
using MediatR;
using Application.Abstractions;
using Application.CaApplication.Common.Exceptions;
using Microsoft.EntityFrameworkCore;

namespace Application.CaApplication.Reports.Commands.DeleteReport;

public class DeleteReportCommandHandler : IRequestHandler<DeleteReportCommand>
{
    private readonly IAppDbContext _context;
    private readonly ICurrentUserService _currentUserService;

    public DeleteReportCommandHandler(IAppDbContext context, ICurrentUserService currentUserService)
    {
        _context = context;
        _currentUserService = currentUserService;
    }

    public async Task Handle(DeleteReportCommand request, CancellationToken cancellationToken)
    {
        var entity = await _context.Reports
            .Include(x => x.Items).Include(x => x.Accesses).Include(x => x.AccessGroups)
            .FirstOrDefaultAsync(x => x.Id == request.Id, cancellationToken);
        
        // A missing report and a report owned by another company throw the same NotFoundException,
        // so another company's report looks absent.
        if (entity == null || entity.CompanyId != _currentUserService.CompanyId.Value)
        {
            throw new NotFoundException(nameof(entity), request.Id);
        }
      
        // The child rows are removed explicitly. The Include calls above are what load these
        // collections for removal.
        _context.ReportAccess.RemoveRange(entity.Accesses);
        _context.ReportAccessGroups.RemoveRange(entity.AccessGroups);
        _context.ReportItems.RemoveRange(entity.Items);

        _context.Reports.Remove(entity);

        await _context.SaveChangesAsync(cancellationToken);    
    }
}
