/*
 * Immutable command pairing a user application id with its accept-bonus-workflow payload.
 */
using Domain.TempAbstractions.Messaging;

namespace Application.CaApplication.UserApplications.Commands.BonusWorkflow;

public sealed record AcceptBonusWorkflowCommand(int UserApplicationId, AcceptBonusWorkflowResource Model) : ICommand;
