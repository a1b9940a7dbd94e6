namespace Application.Controllers.Resources;

/// <summary>
/// One employee's line of a new bonus application, with the bonus percent the creator proposes.
/// </summary>
public class CreateBonusWorkflowLineResource
{
    public string EmployeeId { get; set; }

    public decimal BonusPercent { get; set; }

    public string Comment { get; set; }
}
