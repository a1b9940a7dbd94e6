/*
 * Holds one boolean flag per column of a work-time schedule report, labelled in Polish through
 * Display attributes, and implements IReportColumnsVisibility.
 */
using System.ComponentModel.DataAnnotations;

namespace Application.CaApplication.Reports.Queries.GetCreateReportViewModel;

/// <summary>
/// None of the six parameters has a default, so every flag must be given, in this order.
/// </summary>
public record class WorkTimeScheduleReportColumnsConfig(
    [property: Display(Name = "Data")] bool Day,
    [property: Display(Name = "Użytkownik")] bool UserDisplayName,
    [property: Display(Name = "Jednostka organizacyjna")] bool UserDepartment,
    [property: Display(Name = "Czas pracy [hh:mm]")] bool WorkTime,
    [property: Display(Name = "Kolumna łączna")] bool WorkTimeTotal,
    [property: Display(Name = "Identyfikator pracownika")] bool EmployeeId) : IReportColumnsVisibility;
