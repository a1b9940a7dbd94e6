/*
 * Holds the Id, user and day of one work time entry returned by the listing query.
 */
namespace Application.CaApplication.WorkTimes.Queries.GetWorkTimes;

public class WorkTimeBrief
{
    public int Id { get; set; }

    public string UserId { get; set; }

    public DateTime Day { get; set; }
}
