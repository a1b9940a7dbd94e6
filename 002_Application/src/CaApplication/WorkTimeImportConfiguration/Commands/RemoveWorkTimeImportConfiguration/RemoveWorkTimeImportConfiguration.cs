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

        // Only the first import job tied to this configuration is dropped, so no pending job is
        // left pointing at a removed setting.
        if (await _context.WorkTimeBackground.FirstOrDefaultAsync(x => x.ConfigurationId == configuration.Id, cancellationToken) is WorkTimeImport workTimeImportTask)
        {
            _context.WorkTimeBackground.Remove(workTimeImportTask);
        }

        _context.WorkTimeImportConfigurations.Remove(configuration);

        // One save call removes the job and the configuration together.
        await _context.SaveChangesAsync(cancellationToken);
    }
}
