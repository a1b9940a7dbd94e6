using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Extensions.DependencyInjection;

namespace lanreRex.Translate;

/// <summary>
/// Translation provider factory
/// </summary>
public class TranslationProviderFactory : ITranslationProviderFactory
{
    private readonly IEnumerable<ITranslationProvider> _providers;
    private readonly TranslationProviderType _defaultProviderType;

    /// <summary>
    /// Initializes the translation provider factory
    /// </summary>
    /// <param name="providers">Available translation providers</param>
    /// <param name="defaultProviderType">Default provider type</param>
    public TranslationProviderFactory(IEnumerable<ITranslationProvider> providers, TranslationProviderType defaultProviderType)
    {
        // The sequence is stored as given and enumerated again on every lookup.
        _providers = providers ?? throw new ArgumentNullException(nameof(providers));
        _defaultProviderType = defaultProviderType;

        // An empty provider set fails here, at resolution time, instead of later at the first
        // translation.
        if (!_providers.Any())
            throw new InvalidOperationException("At least one translation provider must be registered.");
    }

    /// <summary>
    /// Gets the default translation provider
    /// </summary>
    /// <returns>Translation provider</returns>
    public ITranslationProvider GetProvider()
    {
        // If more than one provider reports the same type, the first one in registration order
        // wins.
        var provider = _providers.FirstOrDefault(p => p.ProviderType == _defaultProviderType);
        if (provider == null)
            throw new InvalidOperationException($"Default translation provider '{_defaultProviderType}' not found.");

        return provider;
    }

    /// <summary>
    /// Gets a specific translation provider
    /// </summary>
    /// <param name="providerType">Provider type</param>
    /// <returns>Translation provider</returns>
    public ITranslationProvider GetProvider(TranslationProviderType providerType)
    {
        // Asking for a type that is not registered throws; it never falls back to the default
        // provider.
        var provider = _providers.FirstOrDefault(p => p.ProviderType == providerType);
        if (provider == null)
            throw new InvalidOperationException($"Translation provider '{providerType}' not found.");

        return provider;
    }
}
