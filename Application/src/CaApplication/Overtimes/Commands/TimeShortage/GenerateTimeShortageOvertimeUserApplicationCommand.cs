/*
 * Command carrying a company id and a start and end date, with no typed result.
 */
using Domain.TempAbstractions.Messaging;

namespace Application.CaApplication.Overtimes.Commands.TimeShortage;

public sealed record GenerateTimeShortageOvertimeUserApplicationCommand(Guid CompanyId, DateOnly StartDate, DateOnly EndDate)
    : ICommand;
