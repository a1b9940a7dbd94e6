/*
 * Cached group with optional numeric and string foreign ids, an optional parent group id, company,
 * and its user memberships.
 */
using System.Collections.Generic;

namespace Application.Core.Repositories.Group;

public class GroupCacheModel
{
	public int Id { get; set; }

	public System.UInt128? ForeignId { get; set; }

	public string ForeignIdGuid { get; set; }

	public string Name { get; set; }

	public string ImportName { get; set; }

	public bool VisibleForAll { get; set; }

	public int? ParentGroupId { get; set; }

	public System.Guid CompanyId { get; set; }

	public ICollection<UserGroupCacheModel> Users { get; set; }

	/// <summary>
	/// Users starts as an empty list so memberships can be added at once.
	/// </summary>
	public GroupCacheModel()
	{
		Users = new List<UserGroupCacheModel>();
	}
}
