using System.Net;
using System.Net.Http.Json;
using System.Text.Json;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.DependencyInjection;
using Xunit;

namespace ePracownik.Tests;

/// <summary>The program with a stand-in behind its default HttpClient for the NBP rates and the allowances CSV, fixed internet addresses.</summary>
public class NbpAppFactory : AppFactory
{
    protected override void ConfigureWebHost(Microsoft.AspNetCore.Hosting.IWebHostBuilder builder)
    {
        base.ConfigureWebHost(builder);
        Microsoft.AspNetCore.TestHost.WebHostBuilderExtensions.ConfigureTestServices(builder, services =>
            services.AddHttpClient(Microsoft.Extensions.Options.Options.DefaultName).ConfigurePrimaryHttpMessageHandler(() => new StandIn()));
    }

    private sealed class StandIn : HttpMessageHandler
    {
        protected override Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
        {
            var url = request.RequestUri!.ToString();
            var day = url.Split('/').Last();
            var response = url switch
            {
                _ when url.Contains("/tables/a/") => new HttpResponseMessage(HttpStatusCode.OK) { Content = JsonContent.Create(new[] { new { Table = "A", No = "235/A/NBP/" + day[..4], EffectiveDate = day,
                    Rates = new[] { new { Currency = "euro", Code = "EUR", Mid = 4.2156m }, new { Currency = "dolar amerykański", Code = "USD", Mid = 3.6049m } } } }) },
                _ when url.EndsWith("foreign-allowances.csv") => new HttpResponseMessage(HttpStatusCode.OK) { Content = new StringContent("kraj;waluta;dieta;limit;od\r\nNiemcy ;eur;49;150;2023-01-01\r\nJaponia;JPY;7532;22000;2023-01-01\r\nNiepełny;EUR;1\r\n") },
                _ => new HttpResponseMessage(HttpStatusCode.NotFound) { Content = new StringContent("404 NotFound - Not Found - Brak danych") },
            };
            return Task.FromResult(response);
        }
    }
}

[CollectionDefinition(nameof(NbpCollection))]
public class NbpCollection : ICollectionFixture<NbpAppFactory>;

[Collection(nameof(NbpCollection))]
public class Requests2CurrencyTests(NbpAppFactory app)
{
    [Fact]
    public async Task J26_currency_rates_and_countries_are_imported_from_the_stand_in_sources()
    {
        var client = await app.AdminClient();
        await Succeeded(await client.PostAsJsonAsync("/api/Currency/import", new { Day = "2026-12-01" }));
        await Succeeded(await client.PostAsync("/api/Country/import", null));

        var euro = await client.GetFromJsonAsync<JsonElement>("/api/Currency/by-code?Code=EUR&Day=2026-12-01");
        Assert.Equal(4.2156m, euro.GetProperty("mid").GetDecimal());
        var logs = await client.GetFromJsonAsync<List<JsonElement>>("/api/CurrencyRequestLog");
        Assert.Contains(logs!, l => l.GetProperty("status").GetInt16() == 200 && l.GetProperty("no").GetString() == "235/A/NBP/2026");
        Assert.Contains(logs!, l => l.GetProperty("status").GetInt16() == 404 && l.GetProperty("comment").GetString()!.Contains("Brak danych"));
        var countries = await client.GetFromJsonAsync<List<JsonElement>>("/api/Country");
        Assert.Equal(["Japonia", "Niemcy"], countries!.Select(c => c.GetProperty("name").GetString()).Order());
        var friday = await client.GetFromJsonAsync<JsonElement>("/api/Currency/by-code-past-work-day?Code=EUR&Day=2026-12-02");
        Assert.Equal("2026-12-01", friday.GetProperty("effectiveDate").GetString());
    }

    private static async Task Succeeded(HttpResponseMessage response) =>
        Assert.True(response.IsSuccessStatusCode, string.Concat((await response.Content.ReadAsStringAsync()).Take(1500)));
}
