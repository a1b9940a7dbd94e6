/*
 * Holds delegations in a settable list, filled from a database context either all at once or by
 * one id or several, and notifies listeners per company.
 */
using Application.Abstractions;

namespace Application.Core.Repositories.Delegation;

public interface IDelegationCacheService
{
    List<DelegationCacheModel> Delegations { get; set; }
    Task LoadDelegations(IAppDbContext context);
    Task LoadDelegationById(IAppDbContext context, int delegationId);
    Task LoadDelegationById(IAppDbContext context, List<int> delegationIds);
    Task DelegationNotifyListeners(Guid companyId);
}
