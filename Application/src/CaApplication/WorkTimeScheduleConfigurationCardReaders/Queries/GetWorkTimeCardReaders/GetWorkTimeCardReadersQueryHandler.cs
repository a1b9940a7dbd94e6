/*
 * Lists the card readers linked to the work time schedule configuration. It gets the configuration
 * through the mediator, filters rows by its Id, projects them to WorkTimeCardReaderBrief inside
 * the query, and sorts by Id from highest to lowest.
 */
using Application.Abstractions;
using Application.CaApplication.WorkTimeScheduleConfigurations.Queries.GetWorkTimeScheduleConfiguration;
using AutoMapper;
using MediatR;
using Microsoft.EntityFrameworkCore;

namespace Application.CaApplication.WorkTimeScheduleConfigurationCardReaders.Queries.GetWorkTimeCardReaders;

public class GetWorkTimeCardReadersQueryHandler : IRequestHandler<GetWorkTimeCardReadersQuery, ICollection<WorkTimeCardReaderBrief>>
{
    private readonly IAppDbContext _context;
    private readonly ISender _mediator;

    public GetWorkTimeCardReadersQueryHandler(IAppDbContext context, ISender mediator)
    {
        _context = context;
        _mediator = mediator;
    }
    public async Task<ICollection<WorkTimeCardReaderBrief>> Handle(GetWorkTimeCardReadersQuery request, CancellationToken cancellationToken)
    {
        // The whole result depends on this configuration Id, and every listed row shares it.
        var configuration = await _mediator.Send(new GetWorkTimeScheduleConfigurationQuery(), cancellationToken);
        
        // The projection runs in the database query, so only these five columns are read, and the
        // ordering applies to the projected Id.
        return await _context.WorkTimeScheduleConfigurationCardReaders
            .Where(x => x.ConfigurationId == configuration.Id)
            .Select(x => new WorkTimeCardReaderBrief
            {
                Id = x.Id, 
                CardReaderName = x.CardReaderName, 
                CardReaderId = x.CardReaderId, 
                ProjectName = x.ProjectName, 
                ProjectId = x.ProjectId
            })
            .OrderByDescending(x => x.Id)
            .ToListAsync(cancellationToken);
    }
}
