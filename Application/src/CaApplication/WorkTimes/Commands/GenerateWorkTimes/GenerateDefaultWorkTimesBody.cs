namespace Application.CaApplication.WorkTimes.Commands.GenerateWorkTimes;

/// <summary>
/// Body of generate-default-work-times: a day of the month to fill (yyyy-MM-dd) and the users.
/// </summary>
public class GenerateDefaultWorkTimesBody
{
    public string Date { get; set; }
    public List<string> UserIds { get; set; } = [];
}
