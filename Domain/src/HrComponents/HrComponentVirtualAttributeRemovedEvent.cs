/*
 * Domain event with the same shape as the added event. It carries a virtual HR component and the
 * grouped component model, both set once in the constructor.
 */
using Domain.Abstractions;

namespace Domain.HrComponents;

public sealed class HrComponentVirtualAttributeRemovedEvent : BaseEvent {
    public HrComponentVirtualModel VirtualComponent { get; init; }
    public HrComponentModel GroupedElement { get; init; }

    public HrComponentVirtualAttributeRemovedEvent(
        HrComponentVirtualModel virtualComponent,
        HrComponentModel groupedElement) {

        VirtualComponent = virtualComponent;
        GroupedElement = groupedElement;
    }
}
