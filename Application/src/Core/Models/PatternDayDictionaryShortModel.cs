/*
 * Holds a pattern day's Id paired with its optional ErpId.
 */
namespace Application.Core.Models;

public class PatternDayDictionaryShortModel
{
	public int Id { get; set; }
	public int? ErpId { get; set; }
}
