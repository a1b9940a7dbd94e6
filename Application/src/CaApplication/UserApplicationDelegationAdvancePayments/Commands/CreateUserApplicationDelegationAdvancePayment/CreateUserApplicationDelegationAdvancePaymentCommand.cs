/*
 * Carries input for creating an advance payment on a user application: amount, a yyyy-MM-dd date
 * string, either a currency rate id or a manual mid rate, and an optional country.
 */
using Domain.Enums;
using MediatR;

namespace Application.CaApplication.UserApplicationDelegationAdvancePayments.Commands.CreateUserApplicationDelegationAdvancePayment;

public class CreateUserApplicationDelegationAdvancePaymentCommand : IRequest<int>
{
    public int UserApplicationId { get; set; }
    public decimal DelegationAdvancePayment { get; set; }
    public decimal? CurrencyMid { get; set; }
    public string? Date { get; set; }
    public int? CurrencyRateId { get; set; }
    public int? CountryId { get; set; }
}
