/*
 * Instance kinds: Unknown is -1, so default(T) is HybridRemoteWork.
 */
namespace Domain.Enums;

public enum R2HrEventInstanceType
{
    Unknown=-1,
    HybridRemoteWork =0,
    DelegatedRemoteWork = 1,
    OccasionalRemoteWork=2
}
