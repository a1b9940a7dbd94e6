/*
 * The minimum contract for job arguments: the company the job runs for, both readable and
 * settable.
 */
namespace Application.Core.Jobs;

public interface IEnqueueArgs
{
    Guid CompanyId
    {
        get;
        set;
    }
}
