using Domain.Abstractions;

namespace Application.Core.Repositories.Calendar;

/// <summary>
/// A start and end compared against other ranges.
/// </summary>
public class DatesCompareModel : IDates
{
    public DatesCompareModel()
    {
    }

    public DatesCompareModel(DateTime startDate, DateTime endDate)
    {
        StartDate = startDate;
        EndDate = endDate;
    }

    public DateTime StartDate { get; set; }
    public DateTime EndDate { get; set; }
}
