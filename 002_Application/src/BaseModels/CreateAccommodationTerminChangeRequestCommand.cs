using Application.BaseModels.Resources;
using MediatR;

namespace Application.BaseModels;

public sealed record CreateAccommodationTerminChangeRequestCommand(AccommodationTerminChangeRequestResource Resource, string UserId) : IRequest<StepResult<object>>;
