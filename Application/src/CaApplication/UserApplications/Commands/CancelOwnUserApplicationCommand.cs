using Application.Controllers.ViewModels;
using Domain.TempAbstractions.Messaging;
using Hangfire;
using Microsoft.AspNetCore.Identity;
using Microsoft.Extensions.Configuration;

namespace Application.CaApplication.UserApplications.Commands;

/// <summary>
/// Represents a command to cancel an own user application.
/// </summary>
public sealed record CancelOwnUserApplicationCommand(
	int Id,
	ApplicationChangeStatusViewModel Model,
	bool IgnoreSignalR = false,
	bool FromEmail = false,
	bool CancellationAccepted = false
) : ICommand;
