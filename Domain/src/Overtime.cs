/*
 * One user's overtime for a single day in a company, belonging to a summary. Each free balance is
 * an amount computed by the base type minus the matching sum over the Collected entries.
 */
using Domain.Abstractions;

namespace Domain;

public class Overtime : OvertimeUnit
{
    public OvertimeSummary Summary { get; set; }
    public int SummaryId { get; set; }

    public string UserId { get; set; }
    public ApplicationUser User { get; set; }

    public Guid CompanyId { get; set; }
    public Company Company { get; set; }

    public ICollection<OvertimeCollect> Destinations { get; set; }
    public ICollection<OvertimeCollect> Collected { get; set; }

    /// <summary>
    /// Both collections start empty, so the sums return 0 rather than failing when nothing has been
    /// collected.
    /// </summary>
    public Overtime()
    { 
        Destinations = [];
        Collected = [];
    }

    public Overtime(string userId, DateTime day, Guid companyId) : this()
    {				
		UserId = userId;
		// The time of day is dropped, so date lookups compare against midnight.
		Date = day.Date;
		CompanyId = companyId;
	}

	public bool HasOpenedDays() { return GetOvertimeDays() > 0; }

	public bool HasOpenedWorkHours() { return GetFreeWorkHoursBalance() > 0; }

    public bool HasOpenedHolidayHours() { return GetFreeHolidayHours() > 0; }

    /// <summary>
    /// Example: 8 hours from worked days and Collected work hours of 3 and 2 leave 3 free hours, so
    /// HasOpenedWorkHours is true.
    /// </summary>
    public double GetFreeWorkHoursBalance()
	{
		return GetOvertimeFromWorkedDays() - GetReceivedWorkTime();
	}

	public double GetReceivedWorkTime()
	{
		double received = 0;
		foreach (var destination in Collected)
		{
			received += destination.WorkHoursCollected;			
		}
		return received;
	}
	public int GetReceivedDays()
    {
        int received = 0;
        foreach (var destination in Collected)
        {
            received += destination.DaysCollected;
        }
        return received;
    }
    public double GetFreeHolidayHours()	{ return GetOvertimeFromHolidays() - GetReceivedHolidays(); }	

	public double GetReceivedHolidays()
	{
		double received = 0;
		foreach (var destination in Collected) 
		{
			received += destination.HolidayHoursCollected;
		}
		return received;
	}
	
}
