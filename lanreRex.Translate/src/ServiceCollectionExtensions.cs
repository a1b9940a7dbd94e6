/*
 * Registers the translation services. AddTranslation binds options, adds one scoped provider
 * chosen by the configured type, and adds a scoped factory over every registered provider.
 * AddAutoTranslate adds a scoped interceptor whose default callbacks call, through reflection, a
 * type named TranslationEntityHandler that is found once in the loaded assemblies and cached in
 * static fields. The interceptor resolves the factory when it is created, so AddTranslation must
 * also be called.
 */
using lanreRex.Translate.EntityFramework;
using lanreRex.Translate.Providers;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using System;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;

namespace lanreRex.Translate;

/// <summary>
/// Service collection extension methods for registering translation services
/// </summary>
public static class ServiceCollectionExtensions
{
    /// <summary>
    /// This static cache is shared by every call in the process. The searched flag is kept apart
    /// from the type so that a search that found nothing is not repeated.
    /// </summary>
    private static readonly Lock HandlerTypeLock = new();
    private static Type? _cachedHandlerType;
    private static bool _handlerTypeSearched;

    /// <summary>
    /// Finds and caches the TranslationEntityHandler type by searching across all
    /// loaded assemblies. Thread-safe with double-checked locking.
    /// </summary>
    /// <returns>The handler type if found, null otherwise.</returns>
    private static Type? GetTranslationEntityHandlerType()
    {
        // Fast path without the lock once a search has finished.
        if (_handlerTypeSearched)
            return _cachedHandlerType;

        using var scope = HandlerTypeLock.EnterScope();

        // Checked again under the lock because another thread may have finished the search while
        // this one waited.
        if (_handlerTypeSearched)
            return _cachedHandlerType;

        // Matches only the simple type name, in any namespace, and takes the first hit in assembly
        // order. Only assemblies already loaded at the first call are searched.
        _cachedHandlerType = AppDomain.CurrentDomain.GetAssemblies()
            .SelectMany(a =>
            {
                try
                {
                    return a.GetTypes();
                }
                catch (ReflectionTypeLoadException)
                {
                    // An assembly whose types cannot all load adds none of its types to the
                    // search.
                    return [];
                }
            })
            .FirstOrDefault(t => t.Name == "TranslationEntityHandler");

        // Set even when nothing matched, so a null result is cached as well.
        _handlerTypeSearched = true;

        return _cachedHandlerType;
    }


    /// <summary>
    /// Registers translation services using configuration
    /// </summary>
    /// <param name="services">Service collection</param>
    /// <param name="configurationSection">Configuration section</param>
    /// <returns>Service collection for chaining</returns>
    public static IServiceCollection AddTranslation(
        this IServiceCollection services,
        IConfigurationSection? configurationSection = null)
    {
        // Without a section the defaults stay in place, so the provider is Broker.
        var options = new TranslationOptions();

        if (configurationSection != null)
            configurationSection.Bind(options);

        // The same instance is injected into BrokerTranslationProvider and read by the factory
        // registration below.
        services.AddSingleton(options);
        // Mock adds no provider. Unless another registration adds one, the factory constructor
        // then throws InvalidOperationException.
        switch (options.Provider)
        {
            case TranslationProviderType.Google:
                services.AddScoped<ITranslationProvider, GoogleTranslationProvider>();
                break;
            case TranslationProviderType.DeepL:
                services.AddScoped<ITranslationProvider, DeepLTranslationProvider>();
                break;
            case TranslationProviderType.Broker:
                services.AddScoped<ITranslationProvider, BrokerTranslationProvider>();
                break;
            case TranslationProviderType.Mock:
                break;
        }

        // The factory receives every registered ITranslationProvider, not just the one added
        // above, and picks the configured type on demand.
        services.AddScoped<ITranslationProviderFactory>(sp =>
        {
            var providers = sp.GetServices<ITranslationProvider>();
            var translationOptions = sp.GetRequiredService<TranslationOptions>();
            return new TranslationProviderFactory(providers, translationOptions.Provider);
        });

        return services;
    }

    /// <summary>
    /// Registers automatic translation for Entity Framework entities
    /// </summary>
    /// <param name="services">Service collection</param>
    /// <param name="configure">Configuration action</param>
    /// <returns>Service collection for chaining</returns>
    public static IServiceCollection AddAutoTranslate(
        this IServiceCollection services,
        Action<AutoTranslateOptions>? configure = null)
    {
        // Find handler type once at registration time by searching across loaded assemblies,
        // and use delegate-based hooks to call it.
        var handlerType = GetTranslationEntityHandlerType();
        // Each lookup returns null when the handler type or a method with that name is missing,
        // and the matching hook then does nothing or returns its default.
        var handleMethod = handlerType?.GetMethod("HandleTranslationAsync");
        var shouldTranslateMethod = handlerType?.GetMethod("ShouldTranslateAsync");
        var flushMethod = handlerType?.GetMethod("FlushChangesAsync");

        // This factory runs once per scope, building new options and hooks each time.
        services.AddScoped<AutoTranslateInterceptor>(sp =>
        {
            var options = new AutoTranslateOptions
            {
                DefaultSourceLanguage = null,
                CompanyConfigurationProvider = sp.GetService<ICompanyTranslationConfigurationProvider>()
            };
            // configure runs after the defaults so it can replace them, and before the hook wiring
            // below.
            configure?.Invoke(options);

            // Only OnTranslationCompleted decides this. If it is still null, ShouldTranslate and
            // OnBatchCompleted are also replaced, even when configure set them.
            if (options.OnTranslationCompleted == null && handlerType != null)
            {
                var serviceProvider = sp;

                options.OnTranslationCompleted = async (entity, _, original, translated, targetLang, sourceLang) =>
                {
                    // The handler is resolved from the interceptor's scope on each call, and is
                    // null if it is not registered.
                    var handler = serviceProvider.GetService(handlerType);
                    // Arguments are passed as entity, original, translated, target and source, and
                    // the property-name argument is dropped. A non-Task return value is not
                    // awaited.
                    if (handler != null && handleMethod != null && handleMethod.Invoke(handler, [entity, original, translated, targetLang, sourceLang]) is Task task)
                        await task;
                };

                options.ShouldTranslate = async (entity, propertyName, originalText, targetLanguage) =>
                {
                    var handler = serviceProvider.GetService(handlerType);
                    // Only a Task<bool> return is awaited. A missing handler or method, or any
                    // other return type, means translate.
                    if (handler != null && shouldTranslateMethod != null && shouldTranslateMethod.Invoke(handler, [entity, originalText, targetLanguage]) is Task<bool> task)
                        return await task;
                    return true;
                };

                options.OnBatchCompleted = async () =>
                {
                    var handler = serviceProvider.GetService(handlerType);
                    // Called with no arguments after a batch, and awaited only if it returns a
                    // Task.
                    if (handler != null && flushMethod != null && flushMethod.Invoke(handler, null) is Task task)
                        await task;
                };
            }

            // This throws if AddTranslation did not register the factory.
            var translationProviderFactory = sp.GetRequiredService<ITranslationProviderFactory>();
            var logger = sp.GetRequiredService<Microsoft.Extensions.Logging.ILogger<AutoTranslateInterceptor>>();
            return new AutoTranslateInterceptor(translationProviderFactory, logger, options);
        });

        return services;
    }
}
