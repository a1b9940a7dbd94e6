/*
 * Defines an event carrying a created virtual HR component and, optionally, a grouped virtual
 * component.
 */
using Domain.Abstractions;

namespace Domain.HrComponents;

public sealed class HrComponentVirtualCreatedEvent: BaseEvent
{
    /// <summary>
    /// The grouped element is optional and stays null when the caller omits it.
    /// </summary>
    public HrComponentVirtualCreatedEvent(HrComponentVirtualModel virtualComponent, HrComponentVirtualModel? groupedElement = null)
    {
        VirtualComponent = virtualComponent;
        GroupedVirtualComponent = groupedElement;
    }

    public HrComponentVirtualModel VirtualComponent { get; init; }
    public HrComponentVirtualModel? GroupedVirtualComponent { get; init; }
}
