namespace Application.Controllers.Resources;

/// <summary>
/// Where today's first work time was started, and whether that place matches the address of a
/// remote-work application for today.
/// </summary>
public class WorkTimeStartLocationResource
{
    public double? Latitude { get; set; }

    public double? Longitude { get; set; }

    public string RemoteWorkAddress { get; set; }

    public bool IsLocationMatchedWithRemoteWorkApplication { get; set; }
}
