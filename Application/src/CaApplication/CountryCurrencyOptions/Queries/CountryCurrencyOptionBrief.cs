/*
 * Read model for one country currency option, with dates as yyyy-MM-dd strings; EndDate is null
 * for the newest option.
 */
namespace Application.CaApplication.CountryCurrencyOptions.Queries;

public class CountryCurrencyOptionBrief
{
    public int Id { get; set; }

    public string CurrencyName { get; set; }

    public string CurrencyCode { get; set; }

    public string StartDate { get; set; }

    public string EndDate { get; set; }
}
