/*
 * Push importance and visibility levels, stored as short and numbered from one.
 */
namespace Application.CaApplication.Notifications.Dto;

public enum PushImportance : short
{
    Low = 1,
    Normal = 2,
    High = 3,
    Critical = 4,
}

public enum PushVisibility : short
{
    Silent = 1,
    Visible = 2,
}
