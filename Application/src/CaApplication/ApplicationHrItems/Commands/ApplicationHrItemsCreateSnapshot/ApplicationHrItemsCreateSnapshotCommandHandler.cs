/*
 * Copies a user application's current HR items into snapshot rows. The handler sends a
 * GetApplicationHrItemsQuery through the mediator for the application and owner taken from the
 * request, maps each returned item together with the user application into a snapshot, and stores
 * all snapshots with one save.
 */
using Application.Abstractions;
using Application.CaApplication.ApplicationHrItems.Queries.GetApplicationHrItems;
using Application.Mapping.New;
using AutoMapper;
using MediatR;

namespace Application.CaApplication.ApplicationHrItems.Commands.ApplicationHrItemsCreateSnapshot;

public class ApplicationHrItemsCreateSnapshotCommandHandler : IRequestHandler<ApplicationHrItemsCreateSnapshotCommand>
{
    private readonly IAppDbContext _context;
    private readonly ISender _mediator;
    private readonly IMapper _mapper;

    public ApplicationHrItemsCreateSnapshotCommandHandler(IAppDbContext context, ISender mediator, IMapper mapper)
    {
        _context = context;
        _mediator = mediator;
        _mapper = mapper;
    }

    public async Task Handle(ApplicationHrItemsCreateSnapshotCommand request, CancellationToken cancellationToken)
    {
        var applicationId = request.UserApplication.ApplicationId;
        var ownerId = request.UserApplication.OwnerId;
        var hrItems = await _mediator.Send(new GetApplicationHrItemsQuery(applicationId, ownerId, null, true, false), cancellationToken);

        // With no items there is nothing to store, so the save is skipped.
        if (hrItems.Count == 0)
        {
            return;
        }

        foreach (var hrItem in hrItems)
        {
            var snapshot = ApplicationHrItemSnapshotMapper.ToApplicationHrItemSnapshot(hrItem, request.UserApplication);
            _context.ApplicationHrItemSnapshots.Add(snapshot);
        }

        // One save after the loop writes every snapshot together.
        await _context.SaveChangesAsync(cancellationToken);
    }
}
