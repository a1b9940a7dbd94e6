/*
 * Input for creating a schedule element; ElementId and Value are init-only, while DictionaryId
 * stays settable and may be null.
 */
namespace Application.Core.Solid.WorkTimeSchedule;

public class WorkTimeScheduleElementCreateModel
{
    public int ElementId { get; init; }

    public string Value { get; init; }

    public int? DictionaryId { get; set; }
}
