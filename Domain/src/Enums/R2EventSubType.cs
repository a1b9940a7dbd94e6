/*
 * Event subtypes; RemoteWork is the only member, at 0.
 */
namespace Domain.Enums;

public enum R2EventSubType
{
    RemoteWork=0
}
