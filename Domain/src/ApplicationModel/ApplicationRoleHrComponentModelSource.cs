/*
 * Role HR component model sources, from Default at 0 to Requester at 8.
 */
namespace Domain.ApplicationModel;

public enum ApplicationRoleHrComponentModelSource
{
    Default,
    WorkTimeSchedule,
    UserRoles,
    WorkTimeScheduleConfiguration,
    SchedulerAccessRole,
    HrComponent,
    ALL,
    Employee,
    Requester,
}
