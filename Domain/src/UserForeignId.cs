/*
 * Links an application user to an id in a foreign system for one company, with a type, a
 * dictionary id and a synchronization flag.
 */
namespace Domain;

public class UserForeignId
{
	public int Id { get; set; }
	public int ForeignId { get; set; }

	public Guid CompanyId { get; set; }

	public bool ForceSynchronization { get; set; }
	public int? ForeignSystemDictionaryId { get; set; }

	public string ApplicationUserId { get; set; }
	public ApplicationUser ApplicationUser { get; set; }

	public ForeignIdType ForeignIdType { get; set; }
}
