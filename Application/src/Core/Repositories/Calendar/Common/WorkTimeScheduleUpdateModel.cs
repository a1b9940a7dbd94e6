/*
 * Input for updating a work time entry: user, time, exit flag, card reader id and name, and an
 * auto-close flag.
 */
using Domain;

namespace Application.Core.Repositories.Calendar.Common;

public class WorkTimeScheduleUpdateModel
{
    public WorkTime WorkTime { get; set; }
    public string UserId { get; set; }
    public DateTime DateTime { get; set; }
    /// <summary>
    /// Marks whether the event is an exit rather than an entry.
    /// </summary>
    public bool Exit { get; set; }
    public string CardReaderId { get; set; }
    public string CardReaderName { get; set; }
    public bool AutoClose { get; set; }
}
