/*
 * Describes transport working hours for one employee as a list of days, each with optional start
 * and end times and a last-modified stamp.
 */
namespace Application.Core.Models.Dto;

public class TransportRcpModel
{
    public int EmployeeId { get; set; }

    public List<TransportWorkingHoursModel> WorkingHours { get; set; }
}

public class TransportWorkingHoursModel
{
    public DateOnly Date { get; set; }

    public TimeSpan? From { get; set; }

    public TimeSpan? To { get; set; }

    public DateTime? LastModified { get; set; }
}
