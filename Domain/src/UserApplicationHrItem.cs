/*
 * Holds one HR item filed with a request: its group, default and entered values, comments and
 * owner. It tracks who accepts it now, its acceptance status and its ERP status, and keeps queues
 * and histories of acceptances and value changes. ClearAcceptance and AddChangeHistory are the
 * only methods that change its state.
 */
using Domain.Abstractions;
using Domain.Common;
using Domain.UserApplications;

namespace Domain;

/// <summary>
/// One HR item filed with a request, with its own acceptance and ERP state.
/// </summary>
public class UserApplicationHrItem : IAcceptanceUserRolePair
{
    public int Id { get; set; }
    public int? GroupId { get; set; }
    public Group? Group { get; set; }
    public string? DefaultValue { get; set; }
    public string? Value { get; set; }
    public bool SettlementModule { get; set; }
    public string? Comments { get; set; }
    public string UserId { get; set; }
    public ApplicationUser User { get; set; }
    public Guid CompanyId { get; set; }
    public string? AcceptanceStep { get; set; }
    public int? AcceptanceRoleId { get; set; }
    public string? AcceptanceUserId { get; set; }
    public UserApplicationHrItemStatus Status { get; set; }
    public ErpStatus ErpStatus { get; set; }
    public ErpStatus EventErpStatus { get; set; }
    public string? EventErpError { get; set; }
    public Guid? EventId { get; set; }
    /// <summary>
    /// Local time at construction.
    /// </summary>
    public DateTime CreatedDate { get; set; } = DateTime.Now;

    public int UserApplicationId { get; set; }
    public UserApplication UserApplication { get; set; }

    public UserApplicationHrItem()
    {
    }

    /// <summary>
    /// Sets only the company and group. Every other field keeps its default until set.
    /// </summary>
    public UserApplicationHrItem(Guid companyId, int? groupId) : this()
    {
        CompanyId = companyId;
        GroupId = groupId;
    }

    public ICollection<UserApplicationHrItemAcceptanceQueue> AcceptanceQueue { get; set; } = new List<UserApplicationHrItemAcceptanceQueue>();
    public ICollection<UserApplicationHrItemAcceptanceHistory> Acceptances { get; set; } = new List<UserApplicationHrItemAcceptanceHistory>();
    public ICollection<UserApplicationHrItemChangeHistory> ChangeHistories { get; set; } = new List<UserApplicationHrItemChangeHistory>();

    /// <summary>
    /// Once the acceptance path is finished nobody is the current acceptor.
    /// </summary>
    public void ClearAcceptance()
    {
        // Only the current acceptor is cleared. AcceptanceStep and Status are left as they are.
        AcceptanceUserId = null;
        AcceptanceRoleId = null;
    }

    /// <summary>
    /// Records that the value changed from valueBefore to the current value.
    /// </summary>
    public void AddChangeHistory(string? valueBefore, string? userId) =>
        ChangeHistories.Add(new UserApplicationHrItemChangeHistory { OldValue = valueBefore, NewValue = Value, UserId = userId });

    public DateTime? LastModifiedDate { get; set; }
}
