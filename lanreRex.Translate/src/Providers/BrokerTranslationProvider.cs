/*
 * Translates text through an HTTP broker service. A single text goes out as a GET with the text in
 * the query string, and a list goes out as JSON POST bodies of up to 50 texts each. Every request
 * uses a fresh HttpClient from the factory, whose base address and optional key header come from
 * the shared options. Both paths lowercase the language codes, return the input when source equals
 * target, and fall back to the original text on an empty reply. The translation's first letter
 * takes the case of the original's first letter, and errors are logged and then rethrown
 * unchanged.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Json;
using System.Text;
using System.Text.Json;
using System.Threading;
using System.Threading.Tasks;
using lanreRex.Translate.Extensions;
using Microsoft.Extensions.Logging;

namespace lanreRex.Translate.Providers;

/// <summary>
/// Translation provider using the external broker API
/// </summary>
public class BrokerTranslationProvider : ITranslationProvider
{
    private readonly ILogger<BrokerTranslationProvider> _logger;
    private readonly IHttpClientFactory _httpClientFactory;
    /// <summary>
    /// Only the Broker section is read: BaseUrl, ApiKey and ApiKeyHeader, looked up again on every
    /// CreateHttpClient call.
    /// </summary>
    private readonly TranslationOptions _options;

    public BrokerTranslationProvider(
        ILogger<BrokerTranslationProvider> logger,
        TranslationOptions options,
        IHttpClientFactory httpClientFactory)
    {
        _logger = logger;
        _httpClientFactory = httpClientFactory;
        _options = options;
    }

    /// <inheritdoc />
    public TranslationProviderType ProviderType => TranslationProviderType.Broker;

    /// <summary>
    /// Returns a new client on each call, and the caller disposes it with using. Request URLs begin
    /// with "/api/...", so under standard URI resolution they replace any path in BaseUrl instead
    /// of being appended to it.
    /// </summary>
    private HttpClient CreateHttpClient()
    {
        var httpClient = _httpClientFactory.CreateClient();

        // The throw happens only when BaseUrl is null. An empty string gets past it and fails in
        // the Uri constructor instead.
        var baseUrl = _options.Broker.BaseUrl?.TrimEnd('/')
            ?? throw new ArgumentException("Broker BaseUrl is not configured.");
        httpClient.BaseAddress = new Uri(baseUrl);

        var apiKey = _options.Broker.ApiKey;
        var apiKeyHeader = _options.Broker.ApiKeyHeader ?? "X-Translate-Key";
        // When the key is null or empty, requests go out with no key header at all.
        if (!string.IsNullOrEmpty(apiKey))
        {
            httpClient.DefaultRequestHeaders.Add(apiKeyHeader, apiKey);
        }

        return httpClient;
    }

    /// <summary>
    /// Translates a single text using the broker API
    /// </summary>
    /// <param name="text">Text to translate</param>
    /// <param name="targetLanguage">Target language</param>
    /// <param name="sourceLanguage">Source language (auto-detect if null)</param>
    /// <param name="cancellationToken">Cancellation token</param>
    /// <returns>Translated text</returns>
    /// <exception cref="ArgumentException">Thrown when text is null or empty, or target language is not specified</exception>
    /// <exception cref="InvalidOperationException">Thrown when Broker API returns an error</exception>
    /// <exception cref="OperationCanceledException">Thrown when operation is cancelled</exception>
    public async Task<string> TranslateAsync(
        string text,
        string targetLanguage,
        string? sourceLanguage = null,
        CancellationToken cancellationToken = default)
    {
        _logger.LogDebug("TranslateAsync called: Text={Text}, Target={Target}, Source={Source}",
            text, targetLanguage, sourceLanguage);

        // Validation sits inside the try, so argument errors are also logged at error level before
        // they are rethrown.
        try
        {
            if (string.IsNullOrWhiteSpace(text))
                throw new ArgumentException("Text cannot be null or empty.", nameof(text));

            if (string.IsNullOrWhiteSpace(targetLanguage))
                throw new ArgumentException("Target language cannot be null or empty.", nameof(targetLanguage));

            // Lowercasing makes the codes compare without regard to case: with "EN" and "en" the
            // text comes back unchanged. A null source stays null.
            var normalizedSourceLanguage = sourceLanguage?.ToLower();
            var normalizedTargetLanguage = targetLanguage.ToLower();

            _logger.LogDebug("Normalized languages: Source={Source}, Target={Target}",
                normalizedSourceLanguage ?? "auto", normalizedTargetLanguage);

            // A null source never equals the target, which cannot be null here, so auto-detect
            // calls always reach the broker.
            if (normalizedSourceLanguage == normalizedTargetLanguage)
            {
                _logger.LogDebug("Source and target languages are the same. Returning original text.");
                return text;
            }

            _logger.LogDebug("Calling Broker Translate API...");

            // Build query string
            var queryParams = new List<string>
            {
                $"text={Uri.EscapeDataString(text)}",
                $"targetLanguage={Uri.EscapeDataString(normalizedTargetLanguage)}"
            };
            // The source parameter is sent only when it has a value, and null or empty leaves it
            // out.
            if (!string.IsNullOrEmpty(normalizedSourceLanguage))
            {
                queryParams.Add($"sourceLanguage={Uri.EscapeDataString(normalizedSourceLanguage)}");
            }
            // For example, text "Hello world" with target "DE" gives
            // "/api/translate?text=Hello%20world&targetLanguage=de".
            var url = $"/api/translate?{string.Join("&", queryParams)}";

            using var httpClient = CreateHttpClient();
            // GetFromJsonAsync throws HttpRequestException on a non-success status. It reads with
            // web JSON defaults, so a "translatedText" field maps to TranslatedText.
            var response = await httpClient
                .GetFromJsonAsync<BrokerTranslateResponse>(url, cancellationToken);

            // On a null body or an empty translation, the original comes back without any case
            // change.
            if (response == null || string.IsNullOrEmpty(response.TranslatedText))
            {
                _logger.LogWarning("Broker API returned empty translation for text: {Text}", text);
                return text;
            }

            // In the next step, an original starting "Hello" turns "bonjour LE monde" into
            // "Bonjour le monde", while an original starting "hello" makes the whole translation
            // lowercase. Both helpers trim first, so leading spaces do not affect the check.
            _logger.LogDebug("Broker API response received: {TranslatedText}", response.TranslatedText);

            // Apply capitalization preservation
            var result = text.FirstCharIsUpper()
                ? response.TranslatedText.FirstCharToUpper()
                : response.TranslatedText.ToLower();

            _logger.LogDebug("Text translated successfully. Original: {OriginalText}, Result: {Result}, Source: {SourceLanguage}, Target: {TargetLanguage}",
                text, result, normalizedSourceLanguage ?? "auto", normalizedTargetLanguage);

            return result;
        }
        catch (Exception ex)
        {
            _logger.LogError(ex, "Error while translating text via Broker API. Text: {Text}, Target: {TargetLanguage}",
                text, targetLanguage);
            // A bare throw keeps the original exception type and stack trace.
            throw;
        }
    }

    /// <summary>
    /// Translates multiple texts using the broker API batch endpoint
    /// </summary>
    /// <param name="texts">List of texts to translate</param>
    /// <param name="targetLanguage">Target language</param>
    /// <param name="sourceLanguage">Source language (auto-detect if null)</param>
    /// <param name="cancellationToken">Cancellation token</param>
    /// <returns>Dictionary with originals as keys and translated texts as values</returns>
    /// <exception cref="ArgumentException">Thrown when target language is not specified</exception>
    /// <exception cref="InvalidOperationException">Thrown when Broker API returns an error</exception>
    /// <exception cref="OperationCanceledException">Thrown when operation is cancelled</exception>
    public async Task<Dictionary<string, string>> TranslateBatchAsync(
        IEnumerable<string> texts,
        string targetLanguage,
        string? sourceLanguage = null,
        CancellationToken cancellationToken = default)
    {
        // The input is enumerated only once. For an empty input the method returns before any
        // validation or logging, so even a blank target does not throw.
        var textsList = texts.ToList();
        if (!textsList.Any())
            return new Dictionary<string, string>();

        _logger.LogDebug("TranslateBatchAsync called: Count={Count}, Target={Target}, Source={Source}",
            textsList.Count, targetLanguage, sourceLanguage);

        try
        {
            // This throw is inside the try, so it is logged before it propagates.
            if (string.IsNullOrWhiteSpace(targetLanguage))
                throw new ArgumentException("Target language cannot be null or empty.", nameof(targetLanguage));

            var normalizedSourceLanguage = sourceLanguage?.ToLower();
            var normalizedTargetLanguage = targetLanguage.ToLower();

            if (normalizedSourceLanguage == normalizedTargetLanguage)
            {
                _logger.LogDebug("Source and target languages are the same. Returning original texts.");
                // Distinct stops ToDictionary from throwing on repeated texts.
                return textsList.Distinct().ToDictionary(t => t, t => t);
            }

            // Results are keyed by original text, so a repeated text is overwritten by its last
            // translation and the dictionary can hold fewer entries than the input.
            var result = new Dictionary<string, string>();
            var batchSize = 50;

            // Process in batches of 50
            for (int i = 0; i < textsList.Count; i += batchSize)
            {
                // With 120 texts, i takes the values 0, 50 and 100, giving batches of 50, 50 and
                // 20 that are logged as 1/3, 2/3 and 3/3.
                var batch = textsList.Skip(i).Take(batchSize).ToList();
                _logger.LogDebug("Processing batch {BatchNumber}/{TotalBatches}: {BatchSize} items",
                    (i / batchSize) + 1, (int)Math.Ceiling(textsList.Count / (double)batchSize), batch.Count);

                _logger.LogDebug("Calling Broker Translate Batch API...");

                // Build query string
                var queryParams = new List<string>
                {
                    $"targetLanguage={Uri.EscapeDataString(normalizedTargetLanguage)}"
                };
                if (!string.IsNullOrEmpty(normalizedSourceLanguage))
                {
                    queryParams.Add($"sourceLanguage={Uri.EscapeDataString(normalizedSourceLanguage)}");
                }
                // An example is "/api/translate/batch?targetLanguage=fr". The texts go in the
                // body, not the query.
                var url = $"/api/translate/batch?{string.Join("&", queryParams)}";

                // Prepare JSON content with batch texts
                var jsonContent = new StringContent(
                    JsonSerializer.Serialize(batch),
                    Encoding.UTF8,
                    "application/json");

                // using var inside the loop body disposes this client at the end of each
                // iteration.
                using var httpClient = CreateHttpClient();
                // PostAsync does not throw on error statuses, which is why the status is checked
                // explicitly next.
                var httpResponse = await httpClient.PostAsync(url, jsonContent, cancellationToken);

                try
                {
                    httpResponse.EnsureSuccessStatusCode();
                }
                catch (Exception ex)
                {
                    _logger.LogDebug(ex, ex.Message);
                    _logger.LogWarning("Broker API returned empty batch translation. {Reason}",
                        await httpResponse.Content.ReadAsStringAsync(cancellationToken));
                    // The body is logged first, then the call fails with the numeric status, such
                    // as 503. The outer catch logs and rethrows, so translations from earlier
                    // batches are not returned.
                    throw new InvalidOperationException(
                        $"Broker API returned status code {(int)httpResponse.StatusCode}.", ex);
                }

                var response = await httpResponse.Content
                    .ReadFromJsonAsync<BrokerBatchTranslateResponse>(cancellationToken);

                // A missing or empty list is not an error: every text in this batch maps to itself
                // and processing moves on to the next batch.
                if (response == null || response.TranslatedValues == null || !response.TranslatedValues.Any())
                {
                    _logger.LogWarning("Broker API returned empty batch translation.");
                    // Preserve originals for this batch
                    foreach (var text in batch)
                    {
                        result[text] = text;
                    }
                    continue;
                }

                // Verify we got back the same number of translations
                if (response.TranslatedValues.Count != batch.Count)
                {
                    // Translations are paired with texts by position, so any count mismatch aborts
                    // the whole call instead of pairing them wrongly.
                    _logger.LogError("Broker API returned different number of translations. Expected: {Expected}, Received: {Received}",
                        batch.Count, response.TranslatedValues.Count);
                    throw new InvalidOperationException($"Expected {batch.Count} translations but received {response.TranslatedValues.Count}");
                }

                _logger.LogDebug("Broker API batch response received with {Count} translations",
                    response.TranslatedValues.Count);

                // Process translations and apply capitalization preservation
                for (int j = 0; j < batch.Count; j++)
                {
                    // Position j in the batch matches position j in the reply.
                    var originalText = batch[j];
                    var translatedText = response.TranslatedValues[j];

                    var capitalizationResult = originalText.FirstCharIsUpper()
                        ? translatedText.FirstCharToUpper()
                        : translatedText.ToLower();

                    result[originalText] = capitalizationResult;
                }
            }

            // The logged count is the number of distinct texts, not the number of inputs.
            _logger.LogDebug("Batch translation completed successfully. Total items: {TotalCount}",
                result.Count);

            return result;
        }
        catch (Exception ex)
        {
            _logger.LogError(ex, "Error while translating batch via Broker API. Target: {TargetLanguage}",
                targetLanguage);
            throw;
        }
    }

    /// <summary>
    /// Body of the single-text reply. It has one field, which defaults to empty when the field is
    /// missing.
    /// </summary>
    private class BrokerTranslateResponse
    {
        public string TranslatedText { get; set; } = string.Empty;
    }

    /// <summary>
    /// Body of the batch reply, in the same order as the posted texts.
    /// </summary>
    private class BrokerBatchTranslateResponse
    {
        public List<string> TranslatedValues { get; set; } = new();
    }
}
