using MediatR;

namespace Application.CaApplication.Reports.Queries.GetCreateReportViewModel;

/// <summary>
/// Konfiguracja widoczności kolumn dla raportu "Lista Obecności".
/// </summary>
public record AttendanceListReportColumnsConfig(
    bool UserName,
    bool DisplayedStatus,
    bool EventName,
    bool ScheduleHours,
    bool WorkPlace,
    bool WorkTimes,
    bool WorkTimesBeforeRound,
    bool ScheduleEventName,
    bool Position,
    bool Departament
) : IReportColumnsVisibility;
