/*
 * Contract for delegations: find one, create from DelegationOptions and trips, and add trip
 * attachments. It also moves a delegation to its next status, with force defaulting to false,
 * syncs or removes its work times, and checks section visibility.
 */
using Application.Controllers;
using Application.Controllers.Resources;
using Domain;

namespace Application.Core.Repositories.Delegation;

public interface IDelegationRepository
{
    /// <summary>
    /// global:: is needed because inside this namespace the bare name Delegation resolves to the
    /// namespace Application.Core.Repositories.Delegation, not the domain type.
    /// </summary>
    Task<global::Domain.Delegation> FindById(int id);
    
    Task<global::Domain.Delegation> Create(DelegationOptions model,
        IEnumerable<UpdateDelegationTripResource> trips,
        int applicationDefinitionId, string userId, Guid companyId, string ownerId, int userApplicationId);
    
    void CreateAttachments(DelegationTrip trip, 
        ICollection<DelegationAttachmentCreateResource> attachments, 
        string userId);
    
    Task SetNextStatus(int delegationId, string userId, Guid companyId, bool force = false, string note = null);
    
    Task<DelegationUpdateWorkTimesResult> UpdateWorkTimes(global::Domain.Delegation delegation, string ownerId, string changedBy, Guid companyId);

    Task<List<int>> RemoveWorkTimes(int delegationId);
    
    bool CanSeeWholeDelegationSection(Guid companyId, string userId, ApplicationBase application);
}
