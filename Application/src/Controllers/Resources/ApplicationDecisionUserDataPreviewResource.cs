using Domain;
using Domain.ComplexTypes;

namespace Application.Controllers.Resources;

/// <summary>
/// Zasób podglądu danych użytkownika dla kroku decyzyjnego aplikacji.
/// </summary>
public record ApplicationDecisionUserDataPreviewResource
{
    /// <summary>
    /// Typ danych wyświetlanych w kroku decyzyjnym.
    /// </summary>
    public ApplicationDecisionUserDataPreviewType Type { get; init; } = ApplicationDecisionUserDataPreviewType.None;

    /// <summary>
    /// Przypisany komponent HR dostępny w podglądzie danych.
    /// </summary>
    public HrComponentElementParent HrComponent { get; init; } = new(null, null);
}
