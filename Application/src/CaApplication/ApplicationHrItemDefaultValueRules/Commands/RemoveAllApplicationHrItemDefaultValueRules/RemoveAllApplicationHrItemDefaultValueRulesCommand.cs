/*
 * A MediatR command with no response value, keyed by an application id and an element id.
 */
using MediatR;

namespace Application.CaApplication.ApplicationHrItemDefaultValueRules.Commands.RemoveAllApplicationHrItemDefaultValueRules
{
    public record RemoveAllApplicationHrItemDefaultValueRulesCommand(int ApplicationId, int ElementId) : IRequest;
}
