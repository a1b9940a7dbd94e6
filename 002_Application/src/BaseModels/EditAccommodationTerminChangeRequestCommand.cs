using Application.BaseModels.Resources;
using MediatR;

namespace Application.BaseModels;

public sealed record EditAccommodationTerminChangeRequestCommand(AccommodationTerminChangeRequestResource Resource, string UserId) : IRequest<StepResult<object>>;
