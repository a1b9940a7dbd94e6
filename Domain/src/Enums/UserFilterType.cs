/*
 * User filters: All 0, OnlyActive 1, OnlyArchived 2.
 */
namespace Domain.Enums;

public enum UserFilterType
{
    All, OnlyActive, OnlyArchived
}
