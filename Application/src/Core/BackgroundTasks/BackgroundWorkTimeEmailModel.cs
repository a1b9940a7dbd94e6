/*
 * Carries the same fields as BackgroundWorkTimeModel and adds no members of its own.
 */
namespace Application.Core.BackgroundTasks;

public class BackgroundWorkTimeEmailModel : BackgroundWorkTimeModel
{
    public BackgroundWorkTimeEmailModel()
    {
    }
}
