/*
 * Shapes the JSON returned for an exchange-rate table: its number, its effective date as text, and
 * its mid rates keyed by currency code.
 */
namespace Application.CaApplication.Currencies.Commands.ImportCurrencies;

public class NbpResponse
{
    public string Table { get; set; }

    public string No { get; set; }

    public string EffectiveDate { get; set; }

    public ICollection<NbpRateResponse> Rates { get; set; } = new List<NbpRateResponse>();
}

public class NbpRateResponse
{
    public string Currency { get; set; }

    public string Code { get; set; }

    public decimal Mid { get; set; }
}
