/*
 * Creates an empty work time schedule configuration for the current user's company and returns its
 * Id. The handler gets the company from the user service, adds the entity and saves it. It reads
 * entity.Id only after SaveChangesAsync has run.
 */
using System.Data;
using Application.Abstractions;
using Domain.WorkTimes;
using MediatR;

namespace Application.CaApplication.WorkTimeScheduleConfigurations.Commands.CreateWorkTimeScheduleConfiguration;

public record CreateWorkTimeScheduleConfigurationCommand : IRequest<int>;

public class CreateWorkTimeScheduleConfigurationCommandHandler(
    ICurrentUserService currentUserService,
    IAppDbContext context)
    : IRequestHandler<CreateWorkTimeScheduleConfigurationCommand, int>
{
    private readonly ICurrentUserService _currentUserService = currentUserService;
    private readonly IAppDbContext _context = context;

    public async Task<int> Handle(CreateWorkTimeScheduleConfigurationCommand request, CancellationToken cancellationToken)
    {
        // Without a company the request fails with NoNullAllowedException before anything is added
        // or saved.
        var companyId = _currentUserService.CompanyId ?? throw new NoNullAllowedException("CompanyId is null");

        var entity = new WorkTimeScheduleConfiguration { CompanyId = companyId };
        await _context.WorkTimeScheduleConfigurations.AddAsync(entity, cancellationToken);

        await _context.SaveChangesAsync(cancellationToken);

        return entity.Id;
    }
}
