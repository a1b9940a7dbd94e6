/*
 * Request to move an application to new start and end dates, with the times given as text.
 */
using Domain.Common;
using MediatR;

namespace Application.CaApplication.UserApplications.Commands.ChangeUserApplicationDate;

public record ChangeUserApplicationDateCommand(
    int UserApplicationId,
    UnixTimestamp StartDate,
    UnixTimestamp EndDate,
    string TimeStart,
    string TimeEnd) : IRequest;
