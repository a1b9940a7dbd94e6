/*
 * One imported dinner row: card id, User and UserSeP names, an optional UserIdSeP, subsidy and
 * supplement amounts, and a success flag with message.
 */
namespace Application.Core.Repositories.Dinner;

public class DinnerImportResource
{
	public string CardId { get; set; }

	public string User { get; set; }

	public string UserSeP { get; set; }

	public string? UserIdSeP { get; set; }

	public decimal Subsidy { get; set; }

	public decimal Supplement { get; set; }

	public bool Successfully { get; set; }

	public string Message { get; set; }
}
