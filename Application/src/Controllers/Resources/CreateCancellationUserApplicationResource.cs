namespace Application.Controllers.Resources;

/// <summary>
/// An application that cancels another one, MainUserApplicationId; with AllForPeriod it cancels
/// every application of the same period.
/// </summary>
public class CreateCancellationUserApplicationResource : CreateUserApplicationResource
{
    public int MainUserApplicationId { get; set; }

    public bool AllForPeriod { get; set; }

    public string Note { get; set; }

    /// <summary>
    /// Periodic actions need both a period id and AllForPeriod.
    /// </summary>
    public bool AllowPeriodicActions(Guid? periodId)
        => periodId.HasValue && AllForPeriod;
}
