/*
 * Holds one presence entry, with its time strings kept as text. It has an EndDate but no start
 * date field.
 */
using Domain.Common;

namespace Application.Controllers.ViewModels;

public class PresenceViewModel
{
    public int Id { get; set; }
    public PresenceViewModelType Type { get; set; }
    public string Name { get; set; }
    public UnixTimestamp EndDate { get; set; }
    public string TimeStart { get; set; }
    public string TimeEnd { get; set; }
    public string RemoteWorkAddress { get; set; }
}
