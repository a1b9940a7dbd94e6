namespace lanreRex.Translate;

/// <summary>
/// Types of translation service providers.
/// </summary>
public enum TranslationProviderType
{
    /// <summary>
    /// Google Cloud Translation API
    /// </summary>
    Google,
    /// <summary>
    /// DeepL API
    /// </summary>
    DeepL,
    /// <summary>
    /// lanreRex.TranslateBroker
    /// </summary>
    Broker,
    /// <summary>
    /// Mock provider for testing and development
    /// </summary>
    Mock,
}
