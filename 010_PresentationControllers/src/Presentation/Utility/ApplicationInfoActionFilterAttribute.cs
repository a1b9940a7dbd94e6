using Microsoft.AspNetCore.Mvc.Filters;

namespace Presentation.Utility;

/// <summary>
/// Marks the application areas an action belongs to (ApplicationConst names) and whether it writes
/// work time. The code holds no rule tied to these marks, so the filter lets the action run.
/// </summary>
[AttributeUsage(AttributeTargets.Method | AttributeTargets.Class)]
public sealed class ApplicationInfoActionFilterAttribute : ActionFilterAttribute
{
    public string[] Constants { get; set; } = [];

    public bool NeedToTestBlockWorkTime { get; set; }
}
