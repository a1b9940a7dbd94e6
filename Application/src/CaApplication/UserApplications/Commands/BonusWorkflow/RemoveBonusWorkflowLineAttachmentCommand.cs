/*
 * Immutable ICommand record that names the attachment to remove by its id alone.
 */
using Domain.TempAbstractions.Messaging;
using MediatR;

namespace Application.CaApplication.UserApplications.Commands.BonusWorkflow;

public sealed record RemoveBonusWorkflowLineAttachmentCommand(int AttachmentId) : ICommand;
