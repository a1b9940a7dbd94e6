/*
 * A MediatR command with no response value that carries an application id, an element id, an
 * optional department id, and two lists of parameter briefs.
 */
using System.Collections.Generic;
using MediatR;

namespace Application.CaApplication.ApplicationHrItemDefaultValueRules.Commands.CreateApplicationHrItemDefaultValueRule
{
    public record CreateApplicationHrItemDefaultValueRuleCommand : IRequest
    {
        public int ApplicationId { get; set; }
        public int ElementId { get; set; }
        public int? DepartmentId { get; set; }
        /// <summary>
        /// Both lists start empty, so a list the caller never sets reads as empty rather than null.
        /// </summary>
        public ICollection<CreateApplicationHrItemDefaultValueRuleCommandParameterBrief> Parameters { get; set; } = [];
        public ICollection<CreateApplicationHrItemDefaultValueRuleCommandParameterBrief> Values { get; set; } = [];
    }

    public record CreateApplicationHrItemDefaultValueRuleCommandParameterBrief(int Id, string Value, int ElementId, int? ElementParentId);
}
