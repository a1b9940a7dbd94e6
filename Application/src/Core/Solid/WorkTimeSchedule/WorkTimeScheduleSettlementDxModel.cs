/*
 * Flat row describing one user's work-time settlement for a single day within a company, along
 * with its settlement status and its ERP status.
 */
using Domain.Common;
using System;

namespace Application.Core.Solid.WorkTimeSchedule;

public class WorkTimeScheduleSettlementDxModel
{
    public int WorkTimeId { get; set; }
    public Guid CompanyId { get; set; }
    public DateOnly Day { get; set; }
    public string User { get; set; }
    public string UserId { get; set; }
    public string Group { get; set; }
    public string Left { get; set; }
    public WorkTimeScheduleSettlementDxModelStatus Status { get; set; }
    public ErpStatus ErpStatus { get; set; }
}
