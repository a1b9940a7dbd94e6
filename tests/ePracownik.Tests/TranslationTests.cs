/*
 * Builds the translation services from an in-memory configuration that selects the broker
 * provider, and sends its HTTP calls to a handler that records each URI and answers with the text
 * upper-cased. The test then shows that the result keeps the source's case, that a call between
 * the same languages never reaches the handler, and how language codes appear in the query.
 */
using Xunit;
using System.Net;
using System.Text;
using lanreRex.Translate;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;

namespace ePracownik.Tests;

public class TranslationTests
{
    // Answers as the broker does: the translation of the text it was given (here: the text upper-cased).
    private sealed class BrokerHandler : HttpMessageHandler
    {
        /// <summary>
        /// Holds every URI sent, in order, so the test can count calls and inspect their queries.
        /// </summary>
        public List<Uri> Requests { get; } = [];

        protected override Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken ct)
        {
            Requests.Add(request.RequestUri!);
            // Reads the text parameter from the query; the answer echoes it upper-cased.
            var text = System.Web.HttpUtility.ParseQueryString(request.RequestUri!.Query)["text"]!;
            var json = $"{{\"translatedText\":\"{text.ToUpperInvariant()}\"}}";
            return Task.FromResult(new HttpResponseMessage(HttpStatusCode.OK) { Content = new StringContent(json, Encoding.UTF8, "application/json") });
        }
    }

    private static (ITranslationProviderFactory, BrokerHandler) Build()
    {
        var handler = new BrokerHandler();
        var config = new ConfigurationBuilder().AddInMemoryCollection(new Dictionary<string, string?>
        {
            ["Translation:Provider"] = "Broker",
            ["Translation:Broker:BaseUrl"] = "http://127.0.0.1:5999",
        }).Build();
        var services = new ServiceCollection().AddLogging();
        // Puts the handler under the default-named client, so the provider's HTTP calls reach it.
        services.AddHttpClient(Microsoft.Extensions.Options.Options.DefaultName).ConfigurePrimaryHttpMessageHandler(() => handler);
        services.AddTranslation(config.GetSection("Translation"));
        return (services.BuildServiceProvider().CreateScope().ServiceProvider.GetRequiredService<ITranslationProviderFactory>(), handler);
    }

    [Fact]
    public async Task Broker_translation_keeps_the_case_of_the_source_and_skips_same_language()
    {
        var (factory, handler) = Build();
        var provider = factory.GetProvider();

        // The handler answers in upper case, yet the result keeps the source's case.
        Assert.Equal("Good morning", await provider.TranslateAsync("Good morning", "EN", "pl"));
        Assert.Equal("good morning", await provider.TranslateAsync("good morning", "en", "pl"));
        // These codes differ only in case and count as the same language, so no request is made;
        // that is why only two requests are recorded.
        Assert.Equal("Dzień dobry", await provider.TranslateAsync("Dzień dobry", "pl", "PL"));
        Assert.Equal(2, handler.Requests.Count);
        // "EN" was passed in, but the query carries "en".
        Assert.Contains("targetLanguage=en", handler.Requests[0].Query);
    }
}
