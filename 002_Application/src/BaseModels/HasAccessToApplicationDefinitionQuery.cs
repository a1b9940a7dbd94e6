using MediatR;

namespace Application.BaseModels;

public sealed record HasAccessToApplicationDefinitionQuery(int Id, string UserId, Guid CompanyId) : IRequest<bool>;
