/*
 * MediatR command that adds a parameter linking an element to an application; sending it yields an
 * int.
 */
using MediatR;

namespace Application.CaApplication.ApplicationHrItemParameters.Commands.CreateApplicationHrItemParameter;

public record CreateApplicationHrItemParameterCommand(
    int ApplicationId,
    int ElementId,
    int? ElementParentId
) : IRequest<int>;
