/*
 * Immutable ICommand record that carries a user application id and the finalize model together.
 */
using Domain.TempAbstractions.Messaging;
using MediatR;

namespace Application.CaApplication.UserApplications.Commands.BonusWorkflow;

public sealed record FinalizeBonusWorkflowCommand(int UserApplicationId, FinalizeBonusWorkflowResource Model) : ICommand;
