/*
 * Holds one job's Guid, a success flag and a creation stamp taken from local time when the object
 * is constructed.
 */
namespace Domain.Jobs;

public class JobQueue
{
    public int Id { get; set; }
    public Guid JobId { get; set; }
    public bool Successfully { get; set; }
    public DateTime CreatedDate { get; set; } = DateTime.Now;
}
