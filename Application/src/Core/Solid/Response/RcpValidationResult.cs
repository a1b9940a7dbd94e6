using System.Collections.Generic;

namespace Application.Core.Solid.Response;

/// <summary>
/// Outcome of checking a planned work time entry before it is created: the issues found and
/// whether the entry may be created.
/// </summary>
public class RcpValidationResult
{
    public bool CanCreate { get; set; }
    public List<RcpValidationIssue> Issues { get; set; } = new();
}
