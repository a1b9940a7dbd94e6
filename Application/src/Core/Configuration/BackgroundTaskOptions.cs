/*
 * Settings for background tasks and related endpoints. WakeupTask reads EPracownikApiPath to build
 * its wakeup URL.
 */
namespace Application.Core.Configuration;

public class BackgroundTaskOptions
{
    public string EPracownikApiPath { get; set; }
    public string CallbackUrl { get; set; }
    /// <summary>
    /// Defaults to 21 when configuration omits it.
    /// </summary>
    public int WorkTimeValidatorApplicationOffsetDays { get; set; } = 21;
    public bool InternalBrokerTest { get; set; }
    public string BrokerHost { get; set; }
    public string RagTestingAccess { get; set; }
}
