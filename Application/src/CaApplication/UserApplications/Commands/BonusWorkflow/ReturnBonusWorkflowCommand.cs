/*
 * Immutable ICommand record that pairs a user application id with the model for its return.
 */
using Domain.TempAbstractions.Messaging;
using MediatR;

namespace Application.CaApplication.UserApplications.Commands.BonusWorkflow;

public sealed record ReturnBonusWorkflowCommand(int UserApplicationId, ReturnBonusWorkflowResource Model) : ICommand;
