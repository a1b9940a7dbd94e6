/*
 * Holds one boolean flag per column of a news engagement report, and each flag's property carries
 * a Polish label through the Display attribute. As a positional record it gets value equality and
 * a constructor in parameter order, and it implements IReportColumnsVisibility.
 */
using System.ComponentModel.DataAnnotations;

namespace Application.CaApplication.Reports.Queries.GetCreateReportViewModel;

/// <summary>
/// The first four flags must always be passed. The last three default to false, so a caller passing
/// only four arguments leaves those three columns switched off.
/// </summary>
public record class NewsEngagementReportColumnsConfig(
    [property: Display(Name = "Jednostka organizacyjna")] bool DepartmentName,
    [property: Display(Name = "Liczba użytkowników, którzy zaznaczyli odczytanie aktualności")] bool EngagedUsersCount,
    [property: Display(Name = "Liczba wszystkich użytkowników, którzy dostali aktualność")] bool TotalUsersCount,
    [property: Display(Name = "Odsetek użytkowników, którzy zaznaczyli odczytanie aktualności [%]")] bool EngagementPercent,
    [property: Display(Name = "Liczba użytkowników, którzy otworzyli aktualność")] bool ClickedUsersCount = false,
    [property: Display(Name = "Liczba użytkowników, którzy widzieli aktualność i nie otworzyli szczegółów")] bool ViewedWithoutClickUsersCount = false,
    [property: Display(Name = "Liczba użytkowników, którzy nie widzieli aktualności")] bool NotReadUsersCount = false) : IReportColumnsVisibility;
