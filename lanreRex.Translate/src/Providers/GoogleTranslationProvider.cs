using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using lanreRex.Translate.Extensions;
using Google.Cloud.Translation.V2;
using Microsoft.Extensions.Logging;

namespace lanreRex.Translate.Providers;

/// <summary>
/// Translation provider using Google Cloud Translation API
/// </summary>
public class GoogleTranslationProvider : ITranslationProvider, IDisposable
{
    private readonly ILogger<GoogleTranslationProvider> _logger;
    private readonly TranslationClient _client;
    private bool _disposed;

    /// <summary>
    /// Initializes a new instance of the Google Cloud Translation provider
    /// </summary>
    /// <param name="logger">Logger for recording provider activity</param>
    public GoogleTranslationProvider(ILogger<GoogleTranslationProvider> logger)
        : this(logger, TranslationClient.Create())
    {
    }

    /// <summary>
    /// Lets a client be supplied from inside the assembly. It is disposed together with this
    /// provider either way.
    /// </summary>
    internal GoogleTranslationProvider(ILogger<GoogleTranslationProvider> logger, TranslationClient client)
    {
        _logger = logger;
        _client = client;
    }

    /// <inheritdoc />
    public TranslationProviderType ProviderType => TranslationProviderType.Google;

    /// <summary>
    /// Translates a single text using Google Cloud Translation API
    /// </summary>
    /// <param name="text">Text to translate</param>
    /// <param name="targetLanguage">Target language</param>
    /// <param name="sourceLanguage">Source language (auto-detect if null)</param>
    /// <param name="cancellationToken">Cancellation token</param>
    /// <returns>Translated text</returns>
    /// <exception cref="ArgumentException">Thrown when text is null or empty, or target language is not specified</exception>
    /// <exception cref="InvalidOperationException">Thrown when Google Cloud API returns an error</exception>
    /// <exception cref="OperationCanceledException">Thrown when operation is cancelled</exception>
    public async Task<string> TranslateAsync(
        string text,
        string targetLanguage,
        string? sourceLanguage = null,
        CancellationToken cancellationToken = default)
    {
        _logger.LogDebug("TranslateAsync called: Text={Text}, Target={Target}, Source={Source}",
            text, targetLanguage, sourceLanguage);

        try
        {
            if (string.IsNullOrWhiteSpace(text))
                throw new ArgumentException("Text cannot be null or empty.", nameof(text));

            if (string.IsNullOrWhiteSpace(targetLanguage))
                throw new ArgumentException("Target language cannot be null or empty.", nameof(targetLanguage));

            // Normalize language codes to lowercase
            var normalizedSourceLanguage = sourceLanguage?.ToLower();
            var normalizedTargetLanguage = targetLanguage.ToLower();

            _logger.LogDebug("Normalized languages: Source={Source}, Target={Target}",
                normalizedSourceLanguage ?? "auto", normalizedTargetLanguage);

            // A null source never equals the target, so auto-detect always calls the API.
            if (normalizedSourceLanguage == normalizedTargetLanguage)
            {
                _logger.LogDebug("Source and target languages are the same. Returning original text.");
                return text;
            }

            _logger.LogDebug("Calling Google Translate API...");

            // A null source is passed on as null, which leaves source detection to the Google
            // service.
            var result = await _client.TranslateTextAsync(
                text,
                normalizedTargetLanguage,
                normalizedSourceLanguage,
                cancellationToken: cancellationToken);

            // An empty result returns the original text unchanged, in the same way as the Broker
            // provider.
            if (string.IsNullOrEmpty(result?.TranslatedText))
            {
                _logger.LogWarning("Google API returned empty translation for text: {Text}", text);
                return text;
            }

            _logger.LogDebug("Google API response received: {TranslatedText}", result.TranslatedText);

            // Preserve capitalization from original text
            var resultText = text.FirstCharIsUpper()
                ? result.TranslatedText.FirstCharToUpper()
                : result.TranslatedText.ToLower();

            _logger.LogDebug("Text translated successfully. Original: {OriginalText}, Result: {Result}, Source: {SourceLanguage}, Target: {TargetLanguage}",
                text, resultText, normalizedSourceLanguage ?? "auto", normalizedTargetLanguage);

            return resultText;
        }
        catch (Exception ex)
        {
            _logger.LogError(ex, "Error while translating text via Google API. Text: {Text}, Target: {TargetLanguage}",
                text, targetLanguage);
            throw;
        }
    }

    /// <summary>
    /// Translates multiple texts using Google Cloud Translation API
    /// </summary>
    /// <param name="texts">List of texts to translate</param>
    /// <param name="targetLanguage">Target language</param>
    /// <param name="sourceLanguage">Source language (auto-detect if null)</param>
    /// <param name="cancellationToken">Cancellation token</param>
    /// <returns>Dictionary with originals as keys and translated texts as values</returns>
    /// <exception cref="ArgumentException">Thrown when target language is not specified</exception>
    /// <exception cref="InvalidOperationException">Thrown when Google Cloud API returns an error</exception>
    /// <exception cref="OperationCanceledException">Thrown when operation is cancelled</exception>
    public async Task<Dictionary<string, string>> TranslateBatchAsync(
        IEnumerable<string> texts,
        string targetLanguage,
        string? sourceLanguage = null,
        CancellationToken cancellationToken = default)
    {
        var textsList = texts.ToList();
        if (!textsList.Any())
            return new Dictionary<string, string>();

        // Translate each text individually
        var result = new Dictionary<string, string>();
        // Each text makes its own sequential API call. Duplicates are translated again, and the
        // last result is kept under the shared key.
        foreach (var text in textsList)
        {
            // Any failure, including whitespace-only text, aborts the whole batch and discards the
            // results gathered so far.
            var translated = await TranslateAsync(text, targetLanguage, sourceLanguage, cancellationToken);
            result[text] = translated;
        }

        return result;
    }

    /// <summary>
    /// Releases all resources used by this service
    /// </summary>
    public void Dispose()
    {
        // A second call does nothing, so the client is disposed at most once.
        if (_disposed)
            return;

        _client.Dispose();
        _disposed = true;
    }
}
