/*
 * Sealed command record pairing an application id with start and end UnixTimestamp dates and
 * separate start and end times held as strings.
 */
using Domain.Common;
using Domain.TempAbstractions.Messaging;

namespace Application.CaApplication.UserApplications.Commands;

public sealed record ChangeUserApplicationDatesCommand(
    int ApplicationId,
    UnixTimestamp StartDate,
    UnixTimestamp EndDate,
    string TimeStart,
    string TimeEnd) : ICommand;
