using System.ComponentModel.DataAnnotations;
using Application.CaApplication.Reports.Queries.GetCreateReportViewModel;

namespace Application.CaApplication.Reports.Queries.GetVacationPlanReport;

/// <summary>
/// Each flag selects one column of the vacation plan report; true hides it.
/// </summary>
public record class VacationPlanReportColumnsConfig(
    [property: Display(Name = "Pracownik")] bool DisplayName,
    [property: Display(Name = "Jednostka organizacyjna")] bool Department,
    [property: Display(Name = "Akceptacja przełożonego")] bool ManagerAcceptance,
    [property: Display(Name = "Urlop bieżący")] bool VacationCurrentYear,
    [property: Display(Name = "Urlop zaległy R-1")] bool VacationOverdueR1,
    [property: Display(Name = "Urlop zaległy R-2")] bool VacationOverdueR2,
    [property: Display(Name = "Urlop zaległy R-3")] bool VacationOverdueR3,
    [property: Display(Name = "Łączny limit urlopu")] bool TotalVacationLimit,
    [property: Display(Name = "Wymiar etatu")] bool EmploymentRate,
    [property: Display(Name = "Styczeń")] bool January,
    [property: Display(Name = "Luty")] bool February,
    [property: Display(Name = "Marzec")] bool March,
    [property: Display(Name = "Kwiecień")] bool April,
    [property: Display(Name = "Maj")] bool May,
    [property: Display(Name = "Czerwiec")] bool June,
    [property: Display(Name = "Lipiec")] bool July,
    [property: Display(Name = "Sierpień")] bool August,
    [property: Display(Name = "Wrzesień")] bool September,
    [property: Display(Name = "Październik")] bool October,
    [property: Display(Name = "Listopad")] bool November,
    [property: Display(Name = "Grudzień")] bool December,
    [property: Display(Name = "Zaplanowane dni")] bool TotalPlannedDays,
    [property: Display(Name = "Pozostałe dni")] bool RemainingDays) : IReportColumnsVisibility;
