/*
 * Updates an existing report. UpdateReportCommand reuses every create field and adds the target
 * Id. Its handler loads the report with its items, accesses and groups, checks the company,
 * removes the old items and accesses, reapplies the request through ReportMapper and saves.
 */
using Application.CaApplication.Reports.Commands.CreateReport;
using Application.Abstractions;
using AutoMapper;
using MediatR;
using Application.CaApplication.Mappings;
using Application.CaApplication.Common.Exceptions;
using Microsoft.EntityFrameworkCore;
using Domain;

namespace Application.CaApplication.Reports.Commands.UpdateReport;



public class UpdateReportCommand : CreateReportCommand
{
    public int Id { get; set; }
}

public class UpdateReportCommandHandler(IAppDbContext context, IMapper mapper, ICurrentUserService currentUserService)
    : IRequestHandler<UpdateReportCommand, int>
{
    public async Task<int> Handle(UpdateReportCommand request, CancellationToken cancellationToken)
    {
        var entity = await context.Reports
            .Include(x => x.Items).Include(x => x.Accesses).Include(x => x.AccessGroups)
            .FirstOrDefaultAsync(x => x.Id == request.Id, cancellationToken);
        
        // As in delete, a missing report and a report from another company both raise
        // NotFoundException.
        if (entity == null || entity.CompanyId != currentUserService.CompanyId.Value) throw new NotFoundException(nameof(entity), request.Id);
      
        // The existing items and accesses are marked deleted before ApplyUpdate runs on the same
        // entity, and all these changes commit in the one save below.
        context.ReportAccess.RemoveRange(entity.Accesses);
        context.ReportItems.RemoveRange(entity.Items);
        
        ReportMapper.ApplyUpdate(entity, request);
        
        await context.SaveChangesAsync(cancellationToken);

        return entity.Id;
    }
}
