/*
 * Defines an immutable command record that carries a resource id and a quantity.
 */
using Domain.Abstractions;
using Domain.Common;
using Domain.TempAbstractions.Messaging;

namespace Domain.ToRemove.ResourceCommands;

public sealed record AddToResourceCommand(int ResourceId, int Quantity) : ResourceApplicationOperation, ICommand;
