/*
 * Carries one dictionary element to create: its id, its text value and its restriction
 * destination.
 */
using Domain.Enums;

namespace Domain.WorkTimes
{
    public sealed record WorkTimeScheduleCreateDictionaryElementModel(int ElementId, string Value, RestrictionDestination RestrictionType);
}
