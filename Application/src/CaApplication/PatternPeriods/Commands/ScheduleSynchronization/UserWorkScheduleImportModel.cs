/*
 * Holds one user's imported work hours, keyed by a foreign id.
 */
namespace Application.CaApplication.PatternPeriods.Commands.ScheduleSynchronization;

public class UserWorkScheduleImportModel
{
    public int ForeignId { get; init; }

    public WorkHourImport[]? Hours { get; init; }
}
