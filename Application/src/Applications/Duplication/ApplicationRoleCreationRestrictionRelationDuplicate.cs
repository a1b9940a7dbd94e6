/*
 * A sealed role-relation record with no fields or properties of its own, so it holds and copies
 * only what ApplicationRoleRelationDuplicate defines.
 */
using Application.Applications.Duplication.Abstractions;
using Domain.Enums;

namespace Application.Applications.Duplication;

public sealed record ApplicationRoleCreationRestrictionRelationDuplicate: ApplicationRoleRelationDuplicate
{
	#region Constructors

	/// <summary>
	/// It is private because the record is sealed; with-expressions still reach it, and the base
	/// constructor does the copying.
	/// </summary>
	private ApplicationRoleCreationRestrictionRelationDuplicate(ApplicationRoleCreationRestrictionRelationDuplicate original)
		: base(original)
	{
	}

	public ApplicationRoleCreationRestrictionRelationDuplicate()
	{
	}

	#endregion
}
