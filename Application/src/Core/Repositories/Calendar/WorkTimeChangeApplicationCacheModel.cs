/*
 * Holds only the id of an application linked to a work-time entry.
 */
namespace Application.Core.Repositories.Calendar
{
    public class WorkTimeChangeApplicationCacheModel
    {
        public int ApplicationId { get; set; }
    }
}
