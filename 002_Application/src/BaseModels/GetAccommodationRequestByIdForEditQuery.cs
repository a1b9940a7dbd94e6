using MediatR;

namespace Application.BaseModels;

public sealed record GetAccommodationRequestByIdForEditQuery(int Id, string UserId, Guid CompanyId) : IRequest<StepResult<object>>;
