using Application.Core.Models.Dto;
using Domain.Abstractions;
using Domain.Common;
using Domain.Dto;
using Domain.Enums;
using Microsoft.AspNetCore.Http;

namespace Application.Controllers.Resources;

/// <summary>
/// A new user application as the client sends it: dates as Unix milliseconds, times as "HH:mm"
/// text, and the parts that only some definitions use (delegation, settlements, loan, bonus lines,
/// resource operations).
/// </summary>
public class CreateUserApplicationResource
{
    public int ApplicationId { get; set; }

    public string OwnerId { get; set; }

    public string DeputyId { get; set; }

    public List<int> DeputyGroupIds { get; set; } = new();

    public int? GroupId { get; set; }

    public string CreatedBy { get; set; }

    public UnixTimestamp StartDate { get; set; }

    public UnixTimestamp EndDate { get; set; }

    public string TimeStart { get; set; }

    public string TimeEnd { get; set; }

    public string Substantiation { get; set; }

    public string Description { get; set; }

    public bool TermsAccepted { get; set; }

    public R2HrEventInstanceType? R2InstanceType { get; set; }

    public string Latitude { get; set; }

    public string Longitude { get; set; }

    public string RemoteWorkAddress { get; set; }

    public string DelegationDestination { get; set; }

    public string DelegationGoal { get; set; }

    public string DelegationReason { get; set; }

    public string DelegationTypeOfTransport { get; set; }

    public string DelegationTotalCost { get; set; }

    public string DelegationBankAccount { get; set; }

    public List<UpdateDelegationTripResource> Delegations { get; set; } = new();

    public List<DelegationAdvancePaymentResource> DelegationAdvancePayments { get; set; } = new();

    public List<CreateSettlementResource> Settlements { get; set; } = new();

    public List<UserApplicationHrItemProposal> HrItemProposals { get; set; } = new();

    public List<IResourceOperation> ResourceOperations { get; set; } = new();

    public List<CreateBonusWorkflowLineResource> BonusWorkflowLines { get; set; } = new();

    public LoanDto Benefit { get; set; }

    /// <summary>Set for periodic hourly definitions, which create one application per date.</summary>
    public PeriodApplicationModel PeriodApplicationModel { get; set; }

    public ICollection<IFormFile> Files { get; set; } = new List<IFormFile>();
}
