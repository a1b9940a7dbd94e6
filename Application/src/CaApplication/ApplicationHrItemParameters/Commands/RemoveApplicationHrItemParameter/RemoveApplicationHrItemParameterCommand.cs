/*
 * MediatR command that removes one parameter by its id and yields no value.
 */
using MediatR;

namespace Application.CaApplication.ApplicationHrItemParameters.Commands.RemoveApplicationHrItemParameter;

public record RemoveApplicationHrItemParameterCommand(int Id) : IRequest;
