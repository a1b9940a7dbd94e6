namespace lanreRex.Translate;

/// <summary>
/// Factory for creating translation providers
/// </summary>
public interface ITranslationProviderFactory
{
    /// <summary>
    /// Gets the current configured translation provider
    /// </summary>
    /// <returns>Translation provider instance</returns>
    ITranslationProvider GetProvider();

    /// <summary>
    /// Gets a specific translation provider type
    /// </summary>
    /// <param name="providerType">Provider type to create</param>
    /// <returns>Translation provider instance</returns>
    ITranslationProvider GetProvider(TranslationProviderType providerType);
}
