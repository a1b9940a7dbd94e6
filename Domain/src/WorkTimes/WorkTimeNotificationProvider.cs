/*
 * Work-time notification channels; Email is the only member, at 0.
 */
namespace Domain.WorkTimes;

public enum WorkTimeNotificationProvider
{
    Email
}
