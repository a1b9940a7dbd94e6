/*
 * Describes the extra data an HR event can carry, as polymorphic JSON. System.Text.Json reads a
 * type discriminator and builds one of three sealed subclasses: a single holiday date, a list of
 * dated work-time intervals, or another event's Guid.
 */
using System.Text.Json.Serialization;

using Domain.Abstractions;

namespace Application.Erp.Import.Features;

/// <summary>
/// Each subclass must be listed here with its discriminator to be written or read through the
/// abstract base type.
/// </summary>
[JsonPolymorphic]
[JsonDerivedType(typeof(HrEventFreeForWorkAtHolidayFeatureModel), typeDiscriminator: "free_for_work_at_holiday")]
[JsonDerivedType(typeof(HrEventPrivateExitCompensationPlanFeatureModel), typeDiscriminator: "private_exit_compensation_plan")]
[JsonDerivedType(typeof(HrEventPrivateExitCompensationExecutionFeatureModel), typeDiscriminator: "private_exit_compensation_execution")]
public abstract class HrEventFeatureModel;

public sealed class HrEventFreeForWorkAtHolidayFeatureModel : HrEventFeatureModel
{
    public DateOnly Date { get; init; }
}

public sealed class HrEventPrivateExitCompensationPlanFeatureModel : HrEventFeatureModel
{
    public List<CompensationPlanItem> CompensationPlan { get; init; } = [];

    public sealed record CompensationPlanItem(DateOnly Date, Interval<TimeSpan> WorkTime);
}

public sealed class HrEventPrivateExitCompensationExecutionFeatureModel : HrEventFeatureModel
{
    public Guid ParentEventGuid { get; init; }
}
