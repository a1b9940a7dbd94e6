/*
 * A sealed record that declares no state of its own, so all its data and copying come from
 * ApplicationRoleRelationDuplicate.
 */
using Application.Applications.Duplication.Abstractions;
using Domain.Enums;

namespace Application.Applications.Duplication;

public sealed record ApplicationRoleCreationPermitRelationDuplicate: ApplicationRoleRelationDuplicate
{
	#region Constructors

	/// <summary>
	/// The with-expressions on this record call this constructor, which leaves every copy step to
	/// the base constructor.
	/// </summary>
	private ApplicationRoleCreationPermitRelationDuplicate(ApplicationRoleCreationPermitRelationDuplicate original)
		: base(original)
	{
	}

	public ApplicationRoleCreationPermitRelationDuplicate()
	{
	}

	#endregion
}
