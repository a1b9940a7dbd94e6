/*
 * Carries a status change's note, acceptance user and role, and a point response.
 */
namespace Application.Controllers.ViewModels;

public class ApplicationChangeStatusViewModel
{
    public string Note { get; set; }
    public bool AllForPeriod { get; set; }
    public string AcceptanceUserId { get; set; }
    public int? AcceptanceRoleId { get; set; }
    public string PointResponse { get; set; }

    /// <summary>
    /// True only when a period id is given and AllForPeriod is set. For example, a null periodId
    /// with AllForPeriod true gives false.
    /// </summary>
    public bool AllowPeriodicActions(Guid? periodId)
        => periodId.HasValue && AllForPeriod;
}
