namespace Application.Core.Repositories.Job;

/// <summary>
/// The background job that synchronizes a wizard's company, with its state.
/// </summary>
public record SyncJob(string BackgroundJobId, JobStates State);

public enum JobStates
{
    Enqueued,
    Processing,
    Succeeded,
    Faulted,
    Deleted
}
