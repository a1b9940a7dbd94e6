/*
 * Contract for a dated summary that holds a collection of overtime units of type T.
 */
namespace Domain.Abstractions
{
    public interface IOvertimeSummary<T> where T : OvertimeUnit
    {
        DateTime Date { get; set; }
        ICollection<T> Overtimes { get; set; }
    }
}
