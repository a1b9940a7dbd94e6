/*
 * Currency modes with explicit values 0–2, Country being 0.
 */
namespace Domain.Enums;

public enum CurrencyMode
{
    Country = 0,
    Custom = 1,
    AdvancePayment = 2
}
