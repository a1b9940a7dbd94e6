using Application.Abstractions;
using MediatR;

namespace Application.CaApplication.WorkTimeImportConfiguration.Commands.RemoveWorkTimeImportConfiguration;

using Application.CaApplication.Common.Exceptions;
using Domain;
using global::Domain.WorkTimes;
using Microsoft.EntityFrameworkCore;

public record RemoveWorkTimeImportConfigurationCommand(int Id) : IRequest;

public class RemoveWorkTimeImportConfigurationCommandHandler : IRequestHandler<RemoveWorkTimeImportConfigurationCommand>
{
    private readonly IAppDbContext _context;

    public RemoveWorkTimeImportConfigurationCommandHandler(IAppDbContext context)
    {
        _context = context;
    }

    public async Task Handle(RemoveWorkTimeImportConfigurationCommand request, CancellationToken cancellationToken)
    {
        // Nothing is deleted when the Id is unknown.
        if (await _context.WorkTimeImportConfigurations.FirstOrDefaultAsync(x => x.Id == request.Id, cancellationToken)
            is not WorkTimeImportConfiguration configuration)
        {
            throw new NotFoundException("configuration", request.Id);
        }

        // Every import job tied to this configuration is dropped, so no pending job is
        // left pointing at a removed setting.
        List<WorkTimeImport> workTimeImportTasks = await _context.WorkTimeBackground
            .Where(x => x.ConfigurationId == configuration.Id)
            .ToListAsync(cancellationToken);
        _context.WorkTimeBackground.RemoveRange(workTimeImportTasks);

        _context.WorkTimeImportConfigurations.Remove(configuration);

        // One save call removes the jobs and the configuration together.
        await _context.SaveChangesAsync(cancellationToken);
    }
}
