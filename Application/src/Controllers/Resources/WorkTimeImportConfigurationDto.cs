namespace Application.Controllers.Resources;

/// <summary>
/// A stored time-clock import source.
/// </summary>
public class WorkTimeImportConfigurationDto : WorkTimeImportConfigurationCreateResource
{
    public int Id { get; set; }
}
