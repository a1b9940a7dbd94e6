/*
 * Domain event carrying a virtual HR component and a grouped component model. Both are set once in
 * the constructor and exposed to handlers through init-only properties.
 */
using Domain.Abstractions;

namespace Domain.HrComponents;

public sealed class HrComponentVirtualAttributeAddedEvent : BaseEvent {
    public HrComponentVirtualModel VirtualComponent { get; init; }
    public HrComponentModel GroupedElement { get; init; }

    public HrComponentVirtualAttributeAddedEvent(
        HrComponentVirtualModel virtualComponent,
        HrComponentModel groupedElement) {

        VirtualComponent = virtualComponent;
        GroupedElement = groupedElement;
    }
}
