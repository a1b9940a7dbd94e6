/*
 * Requests attaching an uploaded form file to one bonus workflow line, declaring an int result.
 */
using Domain.TempAbstractions.Messaging;
using Microsoft.AspNetCore.Http;

namespace Application.CaApplication.UserApplications.Commands.BonusWorkflow;

public sealed record AddBonusWorkflowLineAttachmentCommand(int UserApplicationId, int LineId, IFormFile File) : ICommand<int>;
