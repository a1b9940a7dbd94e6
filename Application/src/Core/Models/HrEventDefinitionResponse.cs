/*
 * An event definition as received from the ERP, with name, description, shortcut, type and
 * conflicting definition ids.
 */
using System.Collections.Generic;
using Domain.Enums;

namespace Application.Core.Models;

public class HrEventDefinitionResponse
{
    public int Id { get; set; }
    public string Name { get; set; }
    public string Description { get; set; }
    public string Shortcut { get; set; }
    public R2HrEventType EventType { get; set; }
    /// <summary>
    /// Defaults to an empty list, so the mapping that selects over it gets no null from a response
    /// that omitted it.
    /// </summary>
    public ICollection<int> Conflicts { get; set; } = new List<int>();
}
