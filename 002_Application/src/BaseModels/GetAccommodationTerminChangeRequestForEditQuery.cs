using MediatR;

namespace Application.BaseModels;

public sealed record GetAccommodationTerminChangeRequestForEditQuery(int Id, string UserId) : IRequest<StepResult<object>>;
