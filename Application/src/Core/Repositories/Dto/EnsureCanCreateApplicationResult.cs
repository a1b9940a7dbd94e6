using Domain;

namespace Application.Core.Repositories.Dto;

/// <summary>Wynik walidacji możliwości złożenia wniosku dla pracownika.</summary>
public record EnsureCanCreateApplicationResult(bool? InsideScheduleYesterday);
