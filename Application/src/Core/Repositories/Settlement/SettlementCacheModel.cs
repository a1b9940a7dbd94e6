/*
 * Flat cache shape of a settlement with its company, acceptance target, date and time range,
 * hourly rate, ERP link and statuses, plus its acceptance history entries.
 */
using System;
using System.Collections.Generic;
using Domain.Abstractions;
using Domain.Common;
using Domain.Enums;

namespace Application.Core.Repositories.Settlement;

public class SettlementCacheModel
{
    public int Id { get; set; }
    public Guid CompanyId { get; set; }
    public int? AcceptanceRoleId { get; set; }
    public string AcceptanceUserId { get; set; }
    public string Number { get; set; }
    public string Description { get; set; }
    public decimal RatePerHour { get; set; }
    public DateTime Date { get; set; }
    public TimeSpan TimeStart { get; set; }
    public TimeSpan TimeEnd { get; set; }
    public int ApplicationId { get; set; }
    public string UserId { get; set; }
    public ErpStatus ErpStatus { get; set; }
    public ApplicationStatus Status { get; set; }
    public int? ErpId { get; set; }
    public ICollection<SettlementAcceptanceHistoryCacheModel> AcceptanceHistories { get; set; }

    public SettlementCacheModel()
    {
        // The collection is created here so every new model starts with an empty, non-null history
        // that callers can add to without a null check.
        AcceptanceHistories = new List<SettlementAcceptanceHistoryCacheModel>();
    }
}
