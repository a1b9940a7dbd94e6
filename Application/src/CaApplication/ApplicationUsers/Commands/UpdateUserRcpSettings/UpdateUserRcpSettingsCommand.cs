/*
 * Carries a user's entrance and exit rounding options as one command, each option pairing a
 * rounding type with an integer step.
 */
namespace Application.CaApplication.ApplicationUsers.Commands.UpdateUserRcpSettings;

using System.Collections.Generic;
using Domain.Common;
using Domain.TempAbstractions.Messaging;

using Domain.WorkTimes;

/// <summary>
/// Entrance and exit options are kept in separate read-only lists.
/// </summary>
public sealed record UpdateUserRcpSettingsCommand(
    string UserId,
    IReadOnlyList<UpdateUserRcpSettingsOptionDto> EntranceOptions,
    IReadOnlyList<UpdateUserRcpSettingsOptionDto> ExitOptions) : ICommand;

public sealed record UpdateUserRcpSettingsOptionDto(WorkTimeRounding Type, int Step);
