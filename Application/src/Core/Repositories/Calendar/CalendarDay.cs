namespace Application.Core.Repositories.Calendar;

/// <summary>
/// One cell of a month grid; Data is filled later through SetDayValue.
/// </summary>
public class CalendarDay<T>
{
    public string Shortcut { get; set; }

    /// <summary>
    /// Czy dni spoza aktualnego miesiąca.
    /// </summary>
    public bool Shadow { get; set; }

    public T Data { get; set; }
}
