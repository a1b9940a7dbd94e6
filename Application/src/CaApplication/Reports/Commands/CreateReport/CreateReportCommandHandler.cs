/*
 * Creates a report for the current user's company. It builds a Report stamped with that company
 * id, applies the request to it through ReportMapper, adds it to the context, saves, and returns
 * the report's id.
 */
using MediatR;
using Application.Abstractions;
using AutoMapper;
using Application.CaApplication.Mappings;
using Domain;

namespace Application.CaApplication.Reports.Commands.CreateReport;

public class CreateReportCommandHandler : IRequestHandler<CreateReportCommand, int>
{
    private readonly IAppDbContext _context;
    private readonly ICurrentUserService _currentUserService;

    public CreateReportCommandHandler(IAppDbContext context, ICurrentUserService currentUserService, IMapper mapper)
    {
        _context = context;
        _currentUserService = currentUserService;
    }
    
    public async Task<int> Handle(CreateReportCommand request, CancellationToken cancellationToken)
    {
        var companyId = _currentUserService.CompanyId.Value;
        // The company id comes from the current user, not from the request, so the caller does not
        // choose which company owns the report.
        var report = new Report
        {
            CompanyId = companyId
        };
        ReportMapper.ApplyUpdate(report, request);
        _context.Reports.Add(report);

        await _context.SaveChangesAsync(cancellationToken);

        // The id is read only after the save, once the entity holds its stored key.
        return report.Id;
    }
}
