/*
 * Adds a card reader link to the work time schedule configuration. It first fetches the
 * configuration through the mediator, builds the entity from its Id and the request fields, then
 * adds and saves it.
 */
using Application.Abstractions;
using Application.CaApplication.WorkTimeScheduleConfigurations.Queries.GetWorkTimeScheduleConfiguration;
using Domain;
using MediatR;

namespace Application.CaApplication.WorkTimeScheduleConfigurationCardReaders.Commands.CreateWorkTimeCardReader;

public class CreateWorkTimeScheduleConfigurationCardReaderCommandHandler : IRequestHandler<CreateWorkTimeScheduleConfigurationCardReaderCommand>
{
    private readonly IAppDbContext _context;
    private readonly ISender _mediator;

    public CreateWorkTimeScheduleConfigurationCardReaderCommandHandler(IAppDbContext context, ISender mediator)
    {
        _context = context;
        _mediator = mediator;
    }
    public async Task Handle(CreateWorkTimeScheduleConfigurationCardReaderCommand request, CancellationToken cancellationToken)
    {
        // The configuration's Id becomes the foreign key of the new row, so this query must
        // succeed before anything is written.
        var configuration = await _mediator.Send(new GetWorkTimeScheduleConfigurationQuery(), cancellationToken);

        // Nothing here looks for an existing row with the same CardReaderId, so a repeated request
        // adds another row.
        var entity = WorkTimeScheduleConfigurationCardReader.Create(
            configuration.Id,
            request.CardReaderName,
            request.CardReaderId,
            request.ProjectName,
            request.ProjectId);

        await _context.WorkTimeScheduleConfigurationCardReaders.AddAsync(entity, cancellationToken);
        // The entity is only queued by AddAsync and is written once this save completes.
        await _context.SaveChangesAsync(cancellationToken);
    }
}
