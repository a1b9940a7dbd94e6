/*
 * Shapes for public-transport working-hours records: each record names an employee by an optional
 * ERP id and a user id, and holds daily entries with optional start and end times.
 */
using Domain.Enums;

namespace Application.Core.Models.Dto;

public class PublicTransportRcpModel
{
    public int? EmployeeErpId { get; set; }

    public string UserId { get; set; }

    public List<PublicTransportWorkingHoursModel> WorkingHours { get; set; }
}

public class PublicTransportWorkingHoursModel
{
    /// <summary>
    /// The date is kept as a string here, unlike the DateOnly used by TransportWorkingHoursModel.
    /// </summary>
    public string Date { get; set; }

    public TimeSpan? From { get; set; }

    public TimeSpan? To { get; set; }

    public DateTime? LastModified { get; set; }

    public string TypeOfWork { get; set; }
}
