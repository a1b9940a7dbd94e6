/*
 * Immutable command message naming a resource and a quantity; the withdrawal reason may be
 * omitted, in which case it is null.
 */
using Domain.Abstractions;
using Domain.Enums;
using Domain.TempAbstractions.Messaging;

namespace Domain.ToRemove.ResourceCommands;

public sealed record RemoveResourceCommand(int ResourceId, 
                                           int Quantity, 
                                           ResourceWithdrawalReason? WithdrawalReason = null) : ResourceApplicationOperation, ICommand;
