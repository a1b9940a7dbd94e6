/*
 * Immutable command record that carries only the integer identifier of the virtual component to
 * remove.
 */
using Domain.Common;
using Domain.TempAbstractions.Messaging;

namespace Application.CaApplication.HrComponent.Commands;
public sealed record RemoveHrComponentVirtualCommand(int VirtualComponentId) : ICommand;
