namespace Application.Core.Configuration;

/// <summary>
/// Lorvomex API settings. The order dates are stored as strings.
/// </summary>
public class LorvomexApiSettings
{
    public string Path { get; set; }
    public string OrderStartDate { get; set; }
    public string OrderEndDate { get; set; }
    public int MaxApplicationExportPackCount { get; set; }
    /// <summary>
    /// How far back, in minutes, the e-mail queue view lists activities.
    /// </summary>
    public int ShowEmailActivityInMinutes { get; set; }
}
