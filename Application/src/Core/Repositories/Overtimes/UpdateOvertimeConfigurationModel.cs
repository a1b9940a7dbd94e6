/*
 * Input for changing the overtime configuration: billing period, deadline, closure and
 * last-balance settings, plus owner, calculation and tolerance options.
 */
using Domain;
using Domain.Common;
using Domain.Enums;

namespace Application.Core.Repositories.Overtimes;

public class UpdateOvertimeConfigurationModel
{
    /// <summary>
    /// Each setting is a pair of nullable ints, an element id and its parent id, so either can be
    /// absent.
    /// </summary>
    public int? TypeOfBillingPeriodElementId { get; set; }
    public int? TypeOfBillingPeriodParentId { get; set; }
    public int? FirstBillingPeriodElementId { get; set; }
    public int? FirstBillingPeriodParentId { get; set; }
    public int? DeadlineElementId { get; set; }
    public int? DeadlineParentId { get; set; }
    public int? ClosureElementId { get; set; }
    public int? ClosureParentId { get; set; }
    public int? LastBalanceFromDaysElementId { get; set; }
    public int? LastBalanceFromDaysParentId { get; set; }
    public int? LastBalanceFromWorkDaysElementId { get; set; }
    public int? LastBalanceFromWorkDaysParentId { get; set; }
    public int? LastBalanceFromHolidaysElementId { get; set; }
    public int? LastBalanceFromHolidaysParentId { get; set; }

    public bool AlwaysAsOwner { get; set; }
    public OvertimeClosurePeriod ClosurePeriod { get; set; }
    public OvertimeCalculationType CalculationType { get; set; }
    /// <summary>
    /// OvertimeTolerance and StartDate are nullable, while ClosurePeriod and CalculationType
    /// default to enum value zero when not supplied.
    /// </summary>
    public int? OvertimeTolerance { get; set; }
    public UnixTimestamp? StartDate { get; set; }
}
