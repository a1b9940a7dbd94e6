/*
 * Downloads a semicolon-separated allowance file over HTTP and turns each data row into a
 * CountryResource whose fields match those ImportCountriesCommandHandler reads. A non-success
 * status throws HttpRequestException carrying the status code; otherwise the body is split into
 * lines, the first line is skipped as a header, and blank or short rows are dropped.
 */
using MediatR;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;

namespace Application.CaApplication.Countries.Queries.GetCountriesFromLeServer;

public class CountryResource
{
    public string? Country { get; set; }
    public string? CurrencyCode { get; set; }
    public decimal Diet { get; set; }
    public decimal AccommodationLimit { get; set; }
    public string? StartDate { get; set; }
}

public class GetCountriesFromLeServerQueryHandler : IRequestHandler<GetCountriesFromLeServerQuery, ICollection<CountryResource>>
{
    readonly IHttpClientFactory httpClientFactory;

    public GetCountriesFromLeServerQueryHandler(IHttpClientFactory httpClientFactory) =>
        this.httpClientFactory = httpClientFactory;

    public async Task<ICollection<CountryResource>> Handle(GetCountriesFromLeServerQuery request, CancellationToken cancellationToken)
    {
        string url = "https://downloads.example/install/current/countries/foreign-allowances.csv";

        var client = httpClientFactory.CreateClient();
        HttpResponseMessage httpResponse = await client.GetAsync(url, cancellationToken);
   
        if (!httpResponse.IsSuccessStatusCode)
        {
            throw new HttpRequestException($"Request to {url} failed with status code {httpResponse.StatusCode}");
        }

        // Rows are separated by carriage-return line-feed pairs.
        var lines = (await httpResponse.Content.ReadAsStringAsync(cancellationToken)).Split("\r\n");
        var result = new List<CountryResource>();

        foreach (var line in lines.Skip(1))
        {
            if (string.IsNullOrWhiteSpace(line))
            {
                continue;
            }

            var args = line.Split(";");

            // Rows with fewer than five fields are skipped silently; any fields past the fifth are
            // ignored.
            if (args.Length < 5)
            {
                continue;
            }

            // Fields are read by position: country, currency code, allowance, accommodation limit,
            // start date. Convert.ToDecimal parses with the current culture, so '45.5' gives Diet
            // 45.5 where the period is the decimal separator, and a non-numeric value throws
            // FormatException and ends the whole query. StartDate stays text for the importer to
            // parse.
            var country = new CountryResource
            {
                Country = args[0],
                CurrencyCode = args[1],
                Diet = Convert.ToDecimal(args[2]),
                AccommodationLimit = Convert.ToDecimal(args[3]),
                StartDate = args[4]
            };
            result.Add(country);
        }

        return result;
    }
}
