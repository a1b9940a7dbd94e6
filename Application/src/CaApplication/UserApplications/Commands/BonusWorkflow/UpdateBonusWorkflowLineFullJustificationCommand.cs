/*
 * Sealed ICommand record naming a user application and one of its lines, plus an update model.
 */
using Domain.TempAbstractions.Messaging;

namespace Application.CaApplication.UserApplications.Commands.BonusWorkflow;
public sealed record UpdateBonusWorkflowLineFullJustificationCommand(int UserApplicationId, int LineId, UpdateBonusWorkflowLineFullJustificationResource Model) : ICommand;
