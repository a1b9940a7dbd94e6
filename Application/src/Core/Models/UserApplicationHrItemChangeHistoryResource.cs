/*
 * Holds the two histories returned for an HR application item: acceptance changes typed by item
 * status, and general change entries. Both start as empty lists rather than null.
 */
using Domain.UserApplications;

namespace Application.Core.Models;

public class UserApplicationHrItemChangeHistoryResource
{
    public ICollection<ChangeHistoryResource<UserApplicationHrItemStatus>> AcceptanceHistory { get; set; }

    public ICollection<ChangeHistoryResource> ChangeHistory { get; set; }

    public UserApplicationHrItemChangeHistoryResource()
    {
        AcceptanceHistory = new List<ChangeHistoryResource<UserApplicationHrItemStatus>>();
        ChangeHistory = new List<ChangeHistoryResource>();
    }
}
