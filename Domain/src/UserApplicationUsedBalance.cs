/*
 * Stores a numeric balance for an application id, optionally linked to a user application.
 */
using Domain.Abstractions;

namespace Domain;

public class UserApplicationUsedBalance : BaseEntity
{
	public int? UserApplicationId { get; set; }
	public UserApplication UserApplication { get; set; }
	public int ApplicationId { get; set; }

	public double Balance { get; set; }
}
