/*
 * Data carriers for delegations. DelegationOptions is the input IDelegationRepository.Create
 * takes, and DelegationUpdateWorkTimesResult is what UpdateWorkTimes returns. Its output lists the
 * work times that were added, those edited with new bounds, and those removed.
 */
using Application.Controllers.Resources;
using Domain;
using Domain.Enums;

namespace Application.Core.Repositories.Delegation;

public partial class DelegationOptions
{
    public int? UserApplicationId { get; set; }
    public string NTripDetails { get; set; }
    public Guid CompanyId { get; set; }
    public string OperationBy { get; set; }
    public string OwnerId { get; set; }
    public int StartDictValueId { get; set; }
    /// <summary>
    /// Four numbered meal slots, each nullable so an unset slot stays null; Refund and RefundDoc
    /// follow the same four-slot pattern.
    /// </summary>
    public double? MealInfo1 { get; set; }
    public double? MealInfo2 { get; set; }
    public double? MealInfo3 { get; set; }
    public double? MealInfo4 { get; set; }
    public double? Refund1 { get; set; }
    public double? Refund2 { get; set; }
    public double? Refund3 { get; set; }
    public double? Refund4 { get; set; }
    public double? IncomesApartment { get; set; }
    public int? Budget { get; set; }
    public double? Fuel { get; set; }
    public int? Vehicle { get; set; }
    public string PersonNote { get; set; }
    public DelegationPlace Place { get; set; }
    public string LocationName { get; set; }
    public int? ProjectId { get; set; }
    public TransportType? TransportTypeId { get; set; }
    public int? ApplicationDefinitionId { get; set; }
    public int? SkipLevelUserApplication { get; set; }
    /// <summary>
    /// Advance is a decimal, while the other amounts are doubles.
    /// </summary>
    public decimal? Advance { get; set; }
    public int? Currency { get; set; }
    public double? RefundDoc1 { get; set; }
    public double? RefundDoc2 { get; set; }
    public double? RefundDoc3 { get; set; }
    public double? RefundDoc4 { get; set; }
    /// <summary>
    /// Not initialized here, so it stays null until set.
    /// </summary>
    public List<CreateDelegationTripItemResource> TripItems { get; set; }
    public UpdateUserApplicationResource UpdateUserApplicationResource { get; set; }
    public int ApplicationSettingsId { get; set; }
}

public partial class DelegationUpdateWorkTimesResult
{
    /// <summary>
    /// Two separate flags, so a result can report creation, update, both or neither.
    /// </summary>
    public bool WorkTimesWasCreated { get; set; }
    public bool WorkTimesWasUpdated { get; set; }
    public DelegationUpdateWorkTimesOutput Output { get; set; }
}

public class DelegationUpdateWorkTimesOutput
{
    public List<WorkTime> NewDelegationWorkTimes { get; set; }
    
    public List<DelegationUpdateTime> EditedTimes { get; set; }
    
    public List<WorkTime> RemovedWorkTimes { get; set; }
    
    /// <summary>
    /// Starts every list empty so callers can add without null checks; the setters can still assign
    /// null.
    /// </summary>
    public DelegationUpdateWorkTimesOutput()
    {
        NewDelegationWorkTimes = [];
        EditedTimes = [];
        RemovedWorkTimes = [];
    }
}

/// <summary>
/// One edited work time: its id together with its new start and end.
/// </summary>
public class DelegationUpdateTime
{
    public int WorkTimeId { get; set; }
    
    public DateTime StartDate { get; set; }
    
    public DateTime EndDate { get; set; }
}
