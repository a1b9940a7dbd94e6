/*
 * Work-time notification kinds; NoWorkTimeReminder is the only member.
 */
namespace Domain.WorkTimes;

public enum WorkTimeNotificationType
{
    NoWorkTimeReminder
}
