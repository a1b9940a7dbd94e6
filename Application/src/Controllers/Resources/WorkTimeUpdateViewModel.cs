namespace Application.Controllers.Resources;

/// <summary>
/// Changes to the stored work time Id.
/// </summary>
public class WorkTimeUpdateViewModel : WorkTimeCreateViewModel
{
    public int Id { get; set; }
}
