/*
 * Reload everything or only changes; IJobManager.EnqueueUserSynchronization takes it.
 */
namespace Application.Core.Repositories;

public enum ReloadType
{
    All,
    ChangesOnly
}
