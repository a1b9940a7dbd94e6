using Domain.Hr;

namespace Application.Core.Solid.WorkTimeSchedule;

/// <summary>
/// One schedule column: which element it shows and how its value is typed.
/// </summary>
public class TimeColumn
{
   public int ElementId { get; set; }
   public ComponentValueType ValueType { get; set; }
}
