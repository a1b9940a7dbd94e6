/*
 * Pairs a task id with a cron expression and a file path.
 */
namespace Application.Core.Models;

/// <summary>
/// Being a struct, copies are made on assignment, so changing a copy leaves the original as it was.
/// </summary>
public struct JobCronResource
{
    public string TaskId { get; set; }
    public string Cron { get; set; }
    public string FilePath { get; set; }
}
