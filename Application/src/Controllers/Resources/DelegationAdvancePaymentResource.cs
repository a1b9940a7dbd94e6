/*
 * Delegation advance payment input: amount, currency mid and date as strings, plus optional
 * currency-rate and country ids.
 */
namespace Application.Controllers.Resources;

public class DelegationAdvancePaymentResource
{
    public string DelegationAdvancePayment { get; set; }
    public string CurrencyMid { get; set; }
    public string Date { get; set; }
    public int? CurrencyRateId { get; set; }

    public int? CountryId { get; set; }
}
