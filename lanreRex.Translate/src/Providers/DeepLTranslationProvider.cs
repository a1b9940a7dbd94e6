/*
 * Provides a DeepL provider whose two methods both throw NotImplementedException, so any call that
 * reaches it fails.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace lanreRex.Translate.Providers;

/// <summary>
/// Translation provider using DeepL API (not implemented)
/// </summary>
public class DeepLTranslationProvider : ITranslationProvider
{
    /// <inheritdoc />
    public TranslationProviderType ProviderType => TranslationProviderType.DeepL;

    /// <inheritdoc />
    public Task<string> TranslateAsync(string text, string targetLanguage, string? sourceLanguage = null, CancellationToken cancellationToken = default)
    {
        // The method is not async, so the exception is thrown at the call site instead of being
        // stored in a returned task.
        throw new NotImplementedException("DeepL translation provider not yet implemented.");
    }

    /// <inheritdoc />
    public Task<Dictionary<string, string>> TranslateBatchAsync(IEnumerable<string> texts, string targetLanguage, string? sourceLanguage = null, CancellationToken cancellationToken = default)
    {
        // Like the single-text method, this throws synchronously before any task is created.
        throw new NotImplementedException("DeepL batch translation not yet implemented.");
    }
}
