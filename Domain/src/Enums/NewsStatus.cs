/*
 * News states with explicit values, Draft 0 through Archived 4.
 */
namespace Domain.Enums;

public enum NewsStatus
{
    Draft = 0,
    Planned = 1,
    Published = 2,
    AfterPublishing = 3,
    Archived = 4,
}
