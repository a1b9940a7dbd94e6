using Domain.Common;
using Domain.Enums;

namespace Application.Controllers.Resources;

/// <summary>
/// A stored settlement sent to the client, with its value and the acceptance it waits for.
/// </summary>
public class SettlementResource : CreateSettlementResource
{
    public int Id { get; set; }

    public int ApplicationId { get; set; }

    public ApplicationStatus Status { get; set; }

    public ErpStatus ErpStatus { get; set; }

    public decimal CalculatedValue { get; set; }

    public decimal EmployersCost { get; set; }

    public string DisplayName { get; set; }

    public int? AcceptanceRoleId { get; set; }

    public string AcceptanceRoleLabel { get; set; }

    public string AcceptanceUserId { get; set; }
}
