/*
 * Immutable command message naming a resource, a quantity, a user id and a withdrawal reason; the
 * reason is nullable but has no default, so callers must pass it, even as null.
 */
using Domain.Abstractions;
using Domain.Enums;
using Domain.TempAbstractions.Messaging;

namespace Domain.ToRemove.ResourceCommands;

public sealed record RemoveIrreclaimableResourceCommand(int ResourceId,
                                                        int Quantity,
                                                        string UserId,
                                                        ResourceWithdrawalReason? WithdrawalReason) : ResourceApplicationOperation, ICommand;
