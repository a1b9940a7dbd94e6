/*
 * Carries an application id, new start and end dates and optional start and end time strings.
 */
using Domain.Common;

namespace Presentation.Controllers;

public class ChangeDatesModel
{
    public int ApplicationId { get; set; }

    public UnixTimestamp StartDate { get; set; }

    public UnixTimestamp EndDate { get; set; }
    public string? TimeStart { get; set; }
    public string? TimeEnd { get; set; }
}
