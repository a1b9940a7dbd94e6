namespace lanreRex.Translate;

/// <summary>
/// Interface for translation service providers
/// </summary>
public interface ITranslationProvider
{
    /// <summary>
    /// Translates a single text string to the specified target language
    /// </summary>
    /// <param name="text">Text to translate</param>
    /// <param name="targetLanguage">Target language code (e.g., "en", "pl", "de")</param>
    /// <param name="sourceLanguage">Source language code (optional, auto-detect if null)</param>
    /// <param name="cancellationToken">Cancellation token</param>
    /// <returns>Translated text</returns>
    Task<string> TranslateAsync(
        string text,
        string targetLanguage,
        string? sourceLanguage = null,
        CancellationToken cancellationToken = default);

    /// <summary>
    /// Translates multiple text strings to the specified target language
    /// </summary>
    /// <param name="texts">Texts to translate</param>
    /// <param name="targetLanguage">Target language code (e.g., "en", "pl", "de")</param>
    /// <param name="sourceLanguage">Source language code (optional, auto-detect if null)</param>
    /// <param name="cancellationToken">Cancellation token</param>
    /// <returns>Dictionary of original text to translated text</returns>
    Task<Dictionary<string, string>> TranslateBatchAsync(
        IEnumerable<string> texts,
        string targetLanguage,
        string? sourceLanguage = null,
        CancellationToken cancellationToken = default);

    /// <summary>
    /// Gets the provider type
    /// </summary>
    TranslationProviderType ProviderType { get; }
}
