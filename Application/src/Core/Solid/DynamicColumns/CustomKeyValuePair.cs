/*
 * Pairs an integer key with text fields; being a record, equality compares every property.
 */
namespace Application.Core.Solid.DynamicColumns;

public record CustomKeyValuePair()
{
	public int Key { get; set; }
	public int? ErpId { get; set; }
	public string Value { get; set; }
	public string Shortcut { get; set; }
	public string Description { get; set; }
}
