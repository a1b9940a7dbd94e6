/*
 * Describes an HR event for an employee: optional deputy, name, start and finish timestamps, type,
 * feature list and optional instance type.
 */
using Application.Erp.Import.Features;
using Domain;
using Domain.Common;
using Domain.Enums;

namespace Application.Core.Models;

public class HrEventData
{
    /// <summary>
    /// Kept alongside EmployeeId as a second, separate identifier of the person.
    /// </summary>
    public int EPracownikId { get; set; }
    public int EmployeeId { get; set; }
    public int? DeputyId { get; set; }
    public string EventName { get; set; }
    public UnixTimestamp Start { get; set; }
    public UnixTimestamp Finish { get; set; }
    public HrEventType EventType { get; set; }
    /// <summary>
    /// Starts as an empty list, so an event without features holds no null.
    /// </summary>
    public List<HrEventFeatureModel> Features { get; set; } = new List<HrEventFeatureModel>();
    public R2HrEventInstanceType? InstanceType { get; set; }
}
