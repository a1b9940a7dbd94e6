namespace Presentation.Controllers.Applications;

/// <summary>
/// Body of the request-approval action: the approver's note and whether the approval covers the
/// whole recurring series of the request.
/// </summary>
public class AcceptApplication
{
    public string? Note { get; set; }

    public bool PeriodicActions { get; set; }

    /// <summary>
    /// True only when the caller asked for the series and the request belongs to one.
    /// </summary>
    public bool AllowPeriodicActions(int? periodId) => PeriodicActions && periodId.HasValue;
}
