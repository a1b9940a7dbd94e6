/*
 * A sealed record that adds nothing to ApplicationRoleRelationDuplicate, so its data and copying
 * rest entirely on that base.
 */
using Application.Applications.Duplication.Abstractions;

namespace Application.Applications.Duplication;

public sealed record ApplicationRoleOnlyInitRelationDuplicate: ApplicationRoleRelationDuplicate
{
	#region Constructors

	/// <summary>
	/// The with-expressions use this constructor, and it passes the source instance to the base to
	/// copy.
	/// </summary>
	private ApplicationRoleOnlyInitRelationDuplicate(ApplicationRoleOnlyInitRelationDuplicate original)
		: base(original)
	{
	}

	public ApplicationRoleOnlyInitRelationDuplicate()
	{
	}

	#endregion
}
