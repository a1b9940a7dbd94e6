/*
 * Holds one acceptance history entry of a cached settlement: when it occurred, the acting user or
 * role, and the resulting status.
 */
using System;
using Domain.Enums;

namespace Application.Core.Repositories.Settlement;

public class SettlementAcceptanceHistoryCacheModel
{
    public int Id { get; set; }
    public DateTime DateTime { get; set; }
    public string UserId { get; set; }
    public int? RoleId { get; set; }
    public ApplicationStatus Status { get; set; }
}
