/*
 * Describes one queued job by company id, company name and description; Created is stamped with
 * local time when the object is constructed.
 */
using System;

namespace Application.Core.BackgroundTasks;

public class BackgroundTaskQueueArgs
{
    public BackgroundTaskQueueArgs()
    {
        Created = DateTime.Now;
    }
    public Guid CompanyId { get; set; }
    public string CompanyName { get; set; }
    public string Description { get; set; }
    public DateTime Created { get; set; } 
}
