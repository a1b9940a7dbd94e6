/*
 * Restriction targets: Project 0, WorkType 1, Attribute 2.
 */
namespace Domain.Enums;

public enum RestrictionDestination
{
    Project,
    WorkType,
    Attribute
}
