/*
 * Contract for objects that carry a start date and an end date.
 */
namespace Domain.Abstractions
{
    public interface IDates
    {
        DateTime StartDate { get; set; }
        DateTime EndDate { get; set; }
    }
}
