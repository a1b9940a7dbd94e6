/*
 * Brief HR element: id, name, description and optional parent id.
 */
namespace Application.Core.Repositories.Hr;

public class HrShortElementModel
{
	public int Id { get; set; }

	public string Name { get; set; }

	public string Description { get; set; }

	public int? ParentId { get; set; }
}
