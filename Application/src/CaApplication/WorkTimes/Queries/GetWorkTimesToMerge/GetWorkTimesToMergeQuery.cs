using MediatR;

namespace Application.CaApplication.WorkTimes.Queries.GetWorkTimesToMerge;

/// <summary>
/// Returns a list of work-time merge entries for one Id.
/// </summary>
public record GetWorkTimesToMergeQuery(int Id) : IRequest<IList<WorkTimeMergeDto>>;
