/*
 * Wraps one PushDispatchEnvelope as a command, so its tokens and content travel together.
 */
using Application.CaApplication.Notifications.Dto;

using Domain.TempAbstractions.Messaging;

namespace Application.CaApplication.Notifications.Commands.SendNotifications; 

public sealed record SendPushFcmCommand(PushDispatchEnvelope Envelope) : ICommand;
