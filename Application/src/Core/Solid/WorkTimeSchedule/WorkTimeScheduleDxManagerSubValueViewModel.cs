/*
 * Data holder for one sub-value: its text plus optional element and dictionary references.
 */
namespace Application.Core.Solid.WorkTimeSchedule;

public class WorkTimeScheduleDxManagerSubValueViewModel
{
   public string? Value { get; set; }
   public int? ElementId { get; set; }
   public int? DictionaryId { get; set; }
   public string? DictionaryValue { get; set; }
}
