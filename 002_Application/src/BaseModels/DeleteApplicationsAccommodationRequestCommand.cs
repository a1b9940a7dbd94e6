using MediatR;

namespace Application.BaseModels;

public sealed record DeleteApplicationsAccommodationRequestCommand(int Id) : IRequest<StepResult<object>>;
