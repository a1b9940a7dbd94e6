/*
 * A user's membership in a group: worker and manager flags, both ERP and plain, optional manager
 * and deputy ids, and whether the manager was assigned manually.
 */
namespace Application.Core.Repositories.Group;

public class UserGroupCacheModel
{
	public string UserId { get; set; }

	public bool WorkerErp { get; set; }

	public bool ManagerErp { get; set; }

	public bool Worker { get; set; }

	public bool Manager { get; set; }

	public string? ManagerId { get; set; }

	public string? DeputyId { get; set; }

	public bool ManagerAssignedManually { get; set; }
}
