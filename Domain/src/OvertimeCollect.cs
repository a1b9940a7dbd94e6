/*
 * Records one transfer of overtime between a source and a destination Overtime, tied to a user
 * application, with the days, work hours and holiday hours moved; the second constructor sets only
 * the application id.
 */
namespace Domain;

public class OvertimeCollect
{
	public int Id { get; set; }
	public int SourceId { get; set; }
	public Overtime Source { get; set; }
	public int DestinationId { get; set; }
	public Overtime Destination { get; set; }
	public int UserApplicationId { get; set; }
	public UserApplication UserApplication { get; set; }
	public int DaysCollected { get; set; }
	public double WorkHoursCollected { get; set; }
	public double HolidayHoursCollected { get; set; }

	public OvertimeCollect() { }
	public OvertimeCollect(int userApplicationId) : this()
	{
		UserApplicationId = userApplicationId;
	}
}
