/*
 * An immutable pair of start and end dates; the constructor stores both exactly as given.
 */
namespace Domain;

public readonly struct DateTimeInterval
{
  public DateTimeInterval(DateTime startDate, DateTime endDate)
  {
    StartDate = startDate;
    EndDate = endDate;
  }

  public DateTime StartDate { get; init; }
  public DateTime EndDate { get; init; }
}
