using System.ComponentModel.DataAnnotations;
using Domain.Abstractions;
using Domain.BonusWorkflow;
using Domain.Common;
using Domain.Enums;
using Domain.Helpers;
using Domain.Overtimes;
using Domain.UserApplications;

namespace Domain;

/// <summary>
/// A request filed by a user for one request type (Application).
/// </summary>
public class UserApplication : UserApplicationCore, IBaseAuditableEntity, IAcceptanceUserRolePair
{
    public Application Application { get; set; }

    public Guid CompanyId { get; set; }
    public Company Company { get; set; }

    public ApplicationUser Owner { get; set; }
    public ApplicationUser? Deputy { get; set; }

    public int? AcceptanceRoleId { get; set; }
    public ApplicationRole? AcceptanceRole { get; set; }
    public string? AcceptanceUserId { get; set; }
    public ApplicationUser? AcceptanceUser { get; set; }
    public string? AcceptanceStep { get; set; }
    public bool DeputyAccepted { get; set; }

    public int? GroupId { get; set; }
    public Group? Group { get; set; }

    public Guid? Guid { get; set; }
    public Guid? PeriodId { get; set; }
    public int? WorkTimeId { get; set; }
    public WorkTime? WorkTime { get; set; }
    public DateTime? Day { get; set; }
    public int? ConversationId { get; set; }
    public string? ResourceSnapshot { get; set; }
    public bool CreatedInErp { get; set; }
    public R2HrEventInstanceType? R2InstanceType { get; set; }

    public bool TermsAccepted { get; set; }
    public string? DisplayName { get; set; }
    public string? Substantiation { get; set; }
    public int? CalendarDays { get; set; }
    public double? TimeTotalHours { get; set; }
    public int? WorkDays { get; set; }
    public double? PlannedWorkDays { get; set; }

    public double? Latitude { get; set; }
    public double? Longitude { get; set; }
    public string? RemoteWorkAddress { get; set; }

    public string? DelegationDestination { get; set; }
    public string? DelegationGoal { get; set; }
    public string? DelegationReason { get; set; }
    public string? DelegationTypeOfTransport { get; set; }
    public decimal DelegationAdvancePayment { get; set; }
    public bool DelegationAdvancePaymentRejected { get; set; }
    public int? DelegationId { get; set; }
    public Delegation? Delegation { get; set; }

    public ErpStatus ErpStatus { get; set; }
    public string? ErpError { get; set; }

    public int? UserApplicationToCancelId { get; set; }
    public bool? UserApplicationToCancelAllForPeriod { get; set; }

    public DateTime Created { get; set; }
    public string? CreatedBy { get; set; }
    public DateTime? LastModified { get; set; }
    public string? LastModifiedBy { get; set; }

    public Loan? Loan { get; set; }
    public ApplicationUserDeputy? ApplicationUserDeputy { get; set; }

    public ICollection<IResourceOperation> ResourceOperations { get; set; } = new List<IResourceOperation>();
    public bool? ResourceBlocked { get; set; }

    public UserApplicationOvertimeBalance? ApplicationOvertimeBalance { get; set; }
    public BonusWorkflowData? BonusWorkflowData { get; set; }
    public UserApplicationAcceptedBonusData? AcceptedBonus { get; set; }

    public ICollection<UserApplicationAcceptanceQueue> AcceptanceQueue { get; set; } = new List<UserApplicationAcceptanceQueue>();
    public ICollection<ApplicationEmailActivity> Emails { get; set; } = new List<ApplicationEmailActivity>();
    public ICollection<UserApplicationDeputyGroup> DeputyGroups { get; set; } = new List<UserApplicationDeputyGroup>();
    public ICollection<UserApplicationUsedBalance> UsedBalances { get; set; } = new List<UserApplicationUsedBalance>();
    public ICollection<ApplicationPrintTerm> TermsAcceptedContents { get; set; } = new List<ApplicationPrintTerm>();
    public ICollection<UserApplicationDelegationAdvancePayment> DelegationAdvancePayments { get; set; } = new List<UserApplicationDelegationAdvancePayment>();
    public ICollection<UserApplicationDelegationAdvancePayment> DelegationAdvancePaymentAcceptances { get; set; } = new List<UserApplicationDelegationAdvancePayment>();
    public ICollection<AcceptanceHistory> Acceptances { get; set; } = new List<AcceptanceHistory>();
    public ICollection<Settlement> Settlements { get; set; } = new List<Settlement>();
    public ICollection<OvertimeCollect> Overtimes { get; set; } = new List<OvertimeCollect>();
    public ICollection<UserApplicationHrItem> HrItems { get; set; } = new List<UserApplicationHrItem>();
    public ICollection<UserApplicationHrValue> HrValues { get; set; } = new List<UserApplicationHrValue>();
    public ICollection<UserApplicationAttachment> Attachments { get; set; } = new List<UserApplicationAttachment>();
    public ICollection<UserApplicationExternalReference> ExternalReferences { get; set; } = new List<UserApplicationExternalReference>();
    public ICollection<UserApplicationChild> Children { get; set; } = new List<UserApplicationChild>();
    public ICollection<UserApplicationChild> Parents { get; set; } = new List<UserApplicationChild>();
    public ICollection<UserApplicationOvertimeCollect> UserApplicationOvertimeCollects { get; set; } = new List<UserApplicationOvertimeCollect>();

    public static UserApplication Create(string ownerId, int applicationId, Guid companyId) =>
        new() { OwnerId = ownerId, ApplicationId = applicationId, CompanyId = companyId };

    public bool Accepted() => Status == ApplicationStatus.Zaakceptowany;

    /// <summary>
    /// Sent to the ERP, or read back from it.
    /// </summary>
    public bool Erp() => ErpStatus is ErpStatus.Wyslany or ErpStatus.PobranyZErp;

    /// <summary>
    /// Dates can still be moved while the request is neither rejected nor cancelled.
    /// </summary>
    public bool AllowChangeDates() => Status is not (ApplicationStatus.Odrzucony or ApplicationStatus.Anulowany);

    /// <summary>
    /// Once the acceptance path is finished nobody is the current acceptor.
    /// </summary>
    public void ClearAcceptance()
    {
        AcceptanceUserId = null;
        AcceptanceRoleId = null;
    }

    /// <summary>
    /// The place given on the request, or null when it has none.
    /// </summary>
    public Coordinates? GetCoordinates() =>
        Latitude.HasValue && Longitude.HasValue ? new Coordinates(Latitude.Value, Longitude.Value, 0) : null;

    /// <summary>
    /// Sets the times of day ("HH:mm") on the start and end dates; without both times the request
    /// has none.
    /// </summary>
    public void SetStartDate(UnixTimestamp startDate) => StartDate = startDate.ToDateTime().Date;

    public void SetEndDate(UnixTimestamp endDate) => EndDate = endDate.ToDateTime().Date;

    public void SetTime(string? timeStart, string? timeEnd)
    {
        var start = timeStart.TryToTimeSpan();
        var end = timeEnd.TryToTimeSpan();
        if (start is null || end is null)
        {
            StartTime = null;
            EndTime = null;
            return;
        }
        StartTime = StartDate.SetTimeSpan(start.Value);
        EndTime = EndDate.SetTimeSpan(end.Value);
    }

    public string? SP_Result { get; set; }
    public List<int> ReplacementForIds { get; set; } = [];
    public ICollection<UserApplicationHrItemChangeHistory> UserApplicationHrItemChangeHistories { get; set; } = new List<UserApplicationHrItemChangeHistory>();

    [System.ComponentModel.DataAnnotations.Schema.NotMapped]
    public int CategoryId => Application?.CategoryId ?? 0;

    /// <summary>
    /// The last step of the queue, for notices sent after the chain has moved on.
    /// </summary>
    public UserApplicationAcceptanceQueue? GetLastAcceptanceType() =>
        AcceptanceQueue.OrderBy(q => q.Order).LastOrDefault();

    /// <summary>
    /// Rebuilds the queue from the steps of the request type, in their order, none done.
    /// </summary>
    public void SetAcceptanceQueue(ApplicationBase definition)
    {
        AcceptanceQueue.Clear();
        foreach (var step in definition.AcceptanceQueue.OrderBy(q => q.Order))
            AcceptanceQueue.Add(new UserApplicationAcceptanceQueue { Application = this, Type = step.Type, Order = step.Order });
    }

    /// <summary>
    /// An attachment's file name carries the attachment definition id before the first '_' and the
    /// description after it; the extension is dropped.
    /// </summary>
    public (string DefinitionId, string Description) ParseAttachmentName(string fileName)
    {
        var name = Path.GetFileNameWithoutExtension(fileName ?? string.Empty);
        var i = name.IndexOf('_');
        return i < 0 ? (string.Empty, name) : (name[..i], name[(i + 1)..]);
    }

    [System.ComponentModel.DataAnnotations.Schema.NotMapped]
    public bool UseSettlements => Application?.UseSettlements ?? false;

    /// <summary>
    /// Rejects the request; one already sent to the ERP is flagged for deletion there, any other goes
    /// back to the start of the ERP flow, as the cached request does.
    /// </summary>
    public void Reject()
    {
        Status = ApplicationStatus.Odrzucony;
        ErpStatus = ErpStatus is ErpStatus.SentToAccept or ErpStatus.Sent ? ErpStatus.ToDelete : ErpStatus.Start;
    }

    /// <summary>
    /// Moves the end of the request to the given time; without a time the end stays.
    /// </summary>
    public void UpdateEndTime(DateTime? endTime)
    {
        if (endTime.HasValue)
            EndTime = endTime;
    }
}
