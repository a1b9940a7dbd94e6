namespace lanreRex.Translate;

/// <summary>
/// Translation service configuration options
/// </summary>
public class TranslationOptions
{
    /// <summary>
    /// Translation provider type
    /// </summary>
    public TranslationProviderType Provider { get; set; } = TranslationProviderType.Broker;

    /// <summary>
    /// Google Cloud Translation configuration
    /// </summary>
    public GoogleTranslationOptions Google { get; set; } = new();

    /// <summary>
    /// DeepL API configuration options
    /// </summary>
    public DeepLTranslationOptions DeepL { get; set; } = new();

    /// <summary>
    /// Broker API configuration options
    /// </summary>
    public BrokerTranslationOptions Broker { get; set; } = new();
}

/// <summary>
/// Google Cloud Translation API configuration options
/// </summary>
public class GoogleTranslationOptions
{
    /// <summary>
    /// Google Cloud Translation API key
    /// </summary>
    public string? ApiKey { get; set; }

    /// <summary>
    /// Google Cloud project ID
    /// </summary>
    public string? ProjectId { get; set; }
}

/// <summary>
/// DeepL API configuration options
/// </summary>
public class DeepLTranslationOptions
{
    /// <summary>
    /// DeepL API key
    /// </summary>
    public string? ApiKey { get; set; }
}

/// <summary>
/// Broker translation API configuration options
/// </summary>
public class BrokerTranslationOptions
{
    /// <summary>
    /// Base URL of the broker API
    /// </summary>
    public string BaseUrl { get; set; } = "https://translation-broker.example";

    /// <summary>
    /// Broker API key (sent in the header named by ApiKeyHeader)
    /// </summary>
    public string ApiKey { get; set; } = "YOUR_BROKER_API_KEY";

    /// <summary>
    /// Header name used to send the API key
    /// </summary>
    public string ApiKeyHeader { get; set; } = "X-Translate-Key";
}
